/*
 * Runs the title sequence. Start hides the title pieces, finds the first player-logged local high
 * score, builds the top-score line from entry 0, removes a PlayerGameplayInput and starts a
 * coroutine. The coroutine plays the title animation, then FinishSequence enables the platform UI,
 * sets the high-score display, starts the music, sets the App and input flags and shows the
 * initial menu page; after that the player is re-enabled in demo mode. Update switches between the
 * personal best and the top score every highScoreToggleDelay seconds when the personal score is
 * not the top one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TitleScreen : MonoBehaviour {

	///////////////////
	// Serializable
	//////
	[SerializeField] private GameObject[] toggleObjects; //misc shit we will turn on with the title
	[SerializeField] private GameObject[] toggleObjectsArcadeMode; //misc shit we will turn on with the title
	[SerializeField] private MenuPage firstMenuPage;
	[SerializeField] private MenuPage firstMenuPageArcade;

	[SerializeField] private Animation c_Animation;

	[SerializeField] private Text highScoreNumber;
	[SerializeField] private Text highScoreName;
	[SerializeField] private I2.Loc.Localize highScoreNameLoc;

	/// <summary>
	/// Seconds between switches of the high-score line.
	/// </summary>
	[SerializeField]
	private float highScoreToggleDelay = 3;

	private bool showingPersonalHighScore;
	/// <summary>
	/// Time.time deadline for the next switch in Update.
	/// </summary>
	private float highScoreToggleTime;
	private bool personalScoresExist;
	/// <summary>
	/// True when the first player-logged entry is at index 0, so both lines would show the same
	/// score.
	/// </summary>
	private bool personalScoreIsTop;

	private int scoreIntPersonal;
	private int scoreIntTop;
	private string scoreStringTop;
	
	[SerializeField] private GameObject[] titlePieces;

	#region Class Functions

	// Use this for initialization
	void Start() {
		for (int i = 0; i < titlePieces.Length; i++) {
			titlePieces[i].SetActive(false);
		}

		// The scan stops at the first player-logged entry. For example, player entries at indices
		// 2 and 5 give the score from 2 and not top; an entry at 0 gives top.
		for (int i = 0; i < LocalHighScores.instance.localHighScores.Count; i++) {

			if (LocalHighScores.instance.localHighScores[i].LoggedByPlayer) {

				personalScoresExist = true;
				scoreIntPersonal = LocalHighScores.instance.localHighScores[i].Score;

				if (i != 0)
					break;

				personalScoreIsTop = true;
				break;
			}
		}

		// Entry 0 is treated as the top score, so the list must have at least one entry here.
		string localToken = LocalHighScores.instance.localHighScores[0].Name;
		// For example, "#Name" becomes "Name".
		localToken = TrimNameToken(localToken);

		// The translated line holds "##", which is replaced by the top scorer's name.
		scoreStringTop = I2.Loc.LocalizationManager.GetTranslation("TITLE_HighScoreBy");
		scoreStringTop = scoreStringTop.Replace("##", localToken);
		scoreIntTop = LocalHighScores.instance.localHighScores[0].Score;

		//Destroy any existing player remote input objects
		var playerInput = FindObjectOfType(typeof(PlayerGameplayInput)) as PlayerGameplayInput;
		// Destroy removes only the component, not its GameObject.
		Destroy(playerInput);

		//Delay for a moment then animate the title drawing.
		StartCoroutine(DelayBeforeAnimation());
	}

	#region Localization

	/// <summary>
	/// Trims the name token to remove the leading # indicating a known dictionary entry
	/// </summary>
	/// <returns>'Trimmed' string adapting to player set names and localizations.</returns>
	/// <param name="trimString">String to trim.</param>
	private string TrimNameToken(string trimString) {
		// TrimStart removes every leading '#', so "##X" becomes "X" as well.
		char[] charactersToTrim = "#".ToCharArray();
		trimString = trimString.TrimStart(charactersToTrim);
		
		return trimString;
	}
	#endregion

	///////////////////
	// Animation
	//////
	private IEnumerator DelayBeforeAnimation() {

		//Wait a moment before animating.
		yield return new WaitForSeconds(0.5f);
		// Timeline: the animation starts at 0.5 s, FinishSequence runs at 1.25 s and the player
		// returns at 1.5 s.
		c_Animation.Play("TitleAnim");

		//Wait until the title has been drawn (approximately)
		yield return new WaitForSeconds(0.75f);

		//Notify the game that the title sequence has finished.
		FinishSequence();

		//Wait before the player pops up.
		yield return new WaitForSeconds(0.25f);

		//Re-enable the player.
		var p = FindObjectOfType(typeof(Player)) as Player;
		// FindObjectOfType needs an active Player in the scene, or this line throws.
		p.enabled = true;   //component has awake call to kill collider / hide
		p.EnableDemoMode();
	}

	private void FinishSequence() {
		
		//Enable UI
		if (App.instance.appConfig.platform != Platform.Arcade) {
			// Each platform enables only its own set of objects.
			for (int i = 0; i < toggleObjects.Length; i++) {

				toggleObjects[i].SetActive(true);
			}
		} else {

			for (int i = 0; i < toggleObjectsArcadeMode.Length; i++) {

				toggleObjectsArcadeMode[i].SetActive(true);
			}
		}
		
		//determine text state
		InitialiseHighScore();

		//Play title music	(leaving this in for muting and volumn in curtains script)
		PlayTitleMusic();

		//Flag that the games transition has completed
		App.instance.showTitleScreenWipe = true;  //last line

		//Player can interact with menu now
		InputManager.allowInput = true;
		
		//show the first menu page
		MenuPageManager.instance.ShowInitialPage();
	}

	private void PlayTitleMusic() {

		// Music is skipped when all three conditions hold; otherwise the main music starts with no delay.
		if (Jukebox.reference.preventPlayIfAttractModeMuted &&	// arcade cab has the option set
			App.instance.appConfig.platform == Platform.Arcade &&		// on the arcade platform
			MuteAttractMode.muteAttractMode) {		// user has triggered mute by pressing mute button

			return;
		}

		Jukebox.reference.PlayMain(0);
	}

	private void InitialiseHighScore() {

		//show top score, unless the user has played before whilst we are on arcade
		if (!personalScoresExist) {

			// With no personal score both texts are hidden, even though a top score exists.
			HideHighScores();
		} else {

			//does the user have high scores AND it is not arcade?
			if (App.instance.appConfig.platform != Platform.Arcade) {
				// Outside arcade the personal best shows first; on arcade the top score shows.
				ShowPersonalBestScore();
			} else {

				//show arcade high score
				ShowTopScore();
			}
		}
	}

	///////////////////
	// High Scores
	//////
	private void ShowPersonalBestScore() {
		
		// The label comes from a localized term, while ShowTopScore writes highScoreName.text
		// directly.
		highScoreNameLoc.SetTerm("TITLE_MyBestScore");
		highScoreNumber.text = scoreIntPersonal.ToString();

		//start a timer to switch
		if(!personalScoreIsTop) {

			// Records that the personal line is showing, so the next switch goes to the top score.
			showingPersonalHighScore = true;
			highScoreToggleTime = Time.time + highScoreToggleDelay;
		}
	}

	private void ShowTopScore() {
		
		highScoreName.text = scoreStringTop;
		highScoreNumber.text = scoreIntTop.ToString();

		//start timer to switch, if the user has also got a score (incase this was arcade)
		if(personalScoresExist && App.instance.appConfig.platform != Platform.Arcade) {

			// On arcade this branch is skipped and no new deadline is set here.
			showingPersonalHighScore = false;
			highScoreToggleTime = Time.time + highScoreToggleDelay;
		}
	}

	private void HideHighScores() {
		
		highScoreName.gameObject.SetActive(false);
		highScoreNumber.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Update this instance.
	/// switch high score text every x seconds for user pride.
	/// </summary>
	private void Update () {

		//no score
		if (!personalScoresExist) {
			// Without a personal score there is nothing to switch to.
			return;
		}

		//best score is supreme
		if (personalScoreIsTop) {
			// The personal best is the top score, so switching would show the same entry.
			return;
		}

		//has timer elapsed?
		if (Time.time >= highScoreToggleTime) {

			//switch
			if (showingPersonalHighScore) {
				// Outside arcade both Show methods push the deadline on by highScoreToggleDelay,
				// so with the default of 3 the lines swap every 3 seconds.
				ShowTopScore();
			} else {
				ShowPersonalBestScore();
			}
		}
	}
	#endregion
}
