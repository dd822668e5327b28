using UnityEngine;

// used to detach children to world space
// e.g. used by dying aliens that fade out
public class DetachChildren : MonoBehaviour
{
    private void Start ()
    {
        transform.DetachChildren();
    }
}
