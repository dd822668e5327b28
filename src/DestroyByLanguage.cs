/*
 * In Awake, destroys its object at once if the current I2 Localization language code exactly
 * matches any listed code; an empty list keeps the object.
 */
using I2.Loc;
using UnityEngine;

public class DestroyByLanguage : MonoBehaviour {

    [SerializeField] private string[] languagesToDestroy;

    private void Awake()
    {
        string currentLanguage = LocalizationManager.CurrentLanguageCode;

        for (int i = 0; i < languagesToDestroy.Length; i++)
        {
            if (currentLanguage == languagesToDestroy[i])
            {
                DestroyMe();
                return;
            }
        }
    }

    private void DestroyMe()
    {
        DestroyImmediate(gameObject);
    }
}
