/*
 * Game-scene singleton for the on-screen warning sign that Boss shows while it enters and that
 * WallController shows while the walls close in. Awake registers the singleton and hides the
 * warning, so it must run before either of them calls it.
 */
using UnityEngine;

public class WarningSign : MonoBehaviour
{
    [SerializeField] private GameObject warningObject;

    public static WarningSign instance;

    private void Awake()
    {
        instance = this;
        warningObject.SetActive(false);
    }

    public void ShowWarning()
    {
        warningObject.SetActive(true);
    }

    public void HideWarning()
    {
        warningObject.SetActive(false);
    }
}
