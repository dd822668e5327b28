/*
 * Flips the active state of each listed object on press, and can destroy its own GameObject
 * afterwards.
 */
using UnityEngine;

public class ButtonOutput_ToggleObjects : ButtonOutput
{
    [Header("Button Extension Settings")] [SerializeField]
    private bool destroySelf;

    [SerializeField] private bool updateButtonList;
    [SerializeField] private ButtonObject newSelectionOnToggle;

    [SerializeField] private GameObject[] objectsToToggle;

    public override void OnButtonPressed()
    {
        for (int i = 0; i < objectsToToggle.Length; i++)
        {
            // Reads activeInHierarchy, so an object that is active itself but under an inactive
            // parent counts as inactive and is set active again.
            objectsToToggle[i].SetActive(!(objectsToToggle[i].activeInHierarchy));
        }

        if (destroySelf)
        {
            Destroy(this.gameObject);
        }

        if (updateButtonList && newSelectionOnToggle != null)
        {
            Debug.LogError("Obsolete code");
        }
    }
}
