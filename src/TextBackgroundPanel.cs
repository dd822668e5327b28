using UnityEngine;
using UnityEngine.UI;

// used to background text on 'split' backgrounds
public class TextBackgroundPanel : MonoBehaviour
{
    private void Start()
    {
        // if background does not use the default colour, keep the text panel and slot in panel colour
        if (ColourManager.instance.BackgroundUsesDefaultColour())
        {
            Destroy(gameObject);
            return;
        }

        Destroy(this);
    }
}
