/*
 * Replaces the "##" placeholder in a UI Text with the app's build version string once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionNumberText : MonoBehaviour 
{
    [SerializeField]
    private I2.Loc.Localize cLocalize;

    [SerializeField]
    private string token = "##";

    [SerializeField]
    private Text numberTextField;
    
    void Start () 
	{
        cLocalize.enabled = true;

        string versionText = App.instance.appConfig.buildVersionAsString;

        // Every occurrence of the token is replaced.
        string newText = numberTextField.text.Replace(token, versionText);
        numberTextField.text = newText;
    }
}
