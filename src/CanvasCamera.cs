/*
 * Once at start, assigns this object's Camera to the canvas of the first ArcadeCreditsDisplay
 * found, if any, then removes this component.
 */
using UnityEngine;

public class CanvasCamera : MonoBehaviour
{
    private void Start()
    {
        ArcadeCreditsDisplay arcadeTexts = (ArcadeCreditsDisplay) FindObjectOfType(typeof(ArcadeCreditsDisplay));
        if (arcadeTexts != null)
        {
            Canvas canvas = arcadeTexts.GetComponent<Canvas>();
            canvas.worldCamera = GetComponent<Camera>();
        }


        Destroy(this);
    }
}
