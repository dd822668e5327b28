/*
 * In Awake, sets this RectTransform's width to appConfig.portraitWindowWidth and keeps its height.
 * It falls back to App.instance.appConfig when no config is assigned.
 */
using UnityEngine;

public class SetGameWindowWidthByApp : MonoBehaviour {

    [SerializeField]
    private AppConfig appConfig;

	void Awake()
    {
        if (appConfig == null)
        {
            appConfig = App.instance.appConfig;
        }
        SetWidth();
    }

    public void SetWidth()
    {
        RectTransform myRect = GetComponent<RectTransform>();
        myRect.sizeDelta = new Vector2(appConfig.portraitWindowWidth, myRect.sizeDelta.y);
    }
}
