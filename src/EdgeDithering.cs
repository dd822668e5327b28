using UnityEngine;

/// <summary>
/// Keeps a static reference to the Edge Dithering object.
/// </summary>
public class EdgeDithering : MonoBehaviour
{
    static public GameObject edgeDitheringObject;

    void Awake()
    {
        edgeDitheringObject = gameObject;
    }
}
