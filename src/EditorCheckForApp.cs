/*
 * Loads the Start scene whenever no App instance exists yet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EditorCheckForApp : MonoBehaviour
{
    private void Awake()
    {
        if (App.instance == null)
        {
            SceneManager.LoadScene("Start");
        }
    }
}
