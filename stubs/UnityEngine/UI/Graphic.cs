/*
 * Plain stand-in of UnityEngine.UI for this project: Graphic, Image and Text keep what the code
 * sets (colour, sprite, text and the text's layout settings) and draw nothing. The host reads
 * Text.text to print the screen.
 */
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public float lineSpacing = 1f;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize = 10;
        public int resizeTextMaxSize = 40;
    }
}
