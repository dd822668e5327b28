/*
 * Deactivates its own object on Start, so it never stays visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformText : MonoBehaviour {

    [SerializeField]
    private Text textField;

    private void Start()
    {
        gameObject.SetActive(false);
    }
}
