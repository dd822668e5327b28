/*
 * Plain stand-in of UnityEngine.UI for this project: CanvasScaler keeps its reference resolution,
 * pixels per unit and width-or-height match; GridLayoutGroup is only a type the scripts hold.
 * Nothing is scaled or laid out.
 */
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
        public float referencePixelsPerUnit = 100f;
        public float matchWidthOrHeight;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
