/*
 * Detaches each listed Transform from its parent in Awake, moving it to the scene root.
 */
using UnityEngine;

public class UnparentChildren : MonoBehaviour
{
    [SerializeField]
    private Transform[] childList;

    void Awake()
    {
        for (int i = 0; i < childList.Length; i++)
        {
            childList[i].SetParent(null);
        }
    }
}
