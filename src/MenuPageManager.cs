/*
 * Singleton that decides which MenuPage is visible. ChangePage hides the tracked page, or the
 * first time sweeps away any visible pages, then records and shows the new one. Pages call
 * ChangeSelection to move controller focus. The initial page is the arcade one on arcade when it
 * is assigned; Start shows it only if the flag is set, otherwise other code calls ShowInitialPage.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuPageManager : MonoBehaviour {

    #region Variables
    ///////////////////
    // Serializable
    //////

    [SerializeField] private MenuPage initialPage;
    [SerializeField] private MenuPage initialPageArcade;
    
	///////////////////
    // Private
    //////
    private MenuPage currentPage;

    [SerializeField]
    private bool showInitialPageAutomatically = false;

    ///////////////////
    // Static
    //////
    public static MenuPageManager instance;
    #endregion

    #region Class Functions
    private void Awake() {
		// Runs before any Start, so pages and the title sequence can use the instance.
		instance = this; }
    private void Start() {

        // When this is off, the initial page appears only once something calls ShowInitialPage.
        if (showInitialPageAutomatically) {
            ShowInitialPage();
        }
    }

    ///////////////////
    // Pages
    //////
    public void ShowInitialPage() { 
        ChangePage(GetInitialPage()); }

    public void ChangePage(MenuPage _newPage) {

        // Only one page is tracked, so changing pages hides just that one.
        if (currentPage != null) {  //hide the current pages

            currentPage.HidePage();
        } else {    //hide everything just to be safe..


            // On the first change nothing is tracked yet; FindObjectsOfType returns only active
            // pages, so only visible ones are hidden, and each logs a warning.
            MenuPage[] menuPagesFound = FindObjectsOfType<MenuPage>();

            for (int i = 0; i < menuPagesFound.Length; i++) {

                menuPagesFound[i].HidePage();
                Debug.LogWarning("Cleaning up MenuPage: " + menuPagesFound[i].gameObject.name + ". Shouldn't be visible.");
            }
        }

        // The page is recorded before it is shown, so the next change hides it.
        currentPage = _newPage;
        _newPage.ShowPage();
    }

    public MenuPage GetInitialPage() {
        //override initial for arcade cabs with specific page
        if(App.instance.appConfig.platform == Platform.Arcade && initialPageArcade != null) {
            return initialPageArcade;
        }

        return initialPage;
    }

    ///////////////////
    // Buttons
    //////
    public void ChangeSelection(GameObject newSelection) {

        // Clearing first makes the selection change take effect even when newSelection is already
        // selected.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(newSelection);
    }
	#endregion
}
