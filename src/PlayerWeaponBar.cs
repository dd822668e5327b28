/*
 * Shows weapon power through an Animator, setting the WeaponLevel integer to power plus one, so
 * power 0 shows as 1. The bar hides itself in GIF capture mode when that option is on.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PlayerWeaponBar : MonoBehaviour
{
    [SerializeField]
    private Animator cAnimator;

    public static PlayerWeaponBar instance;

    private void Awake()
    {
        instance = this;

        if (App.instance.gifCaptureMode == true
            && App.instance.hideWeaponBarInGifCaptureMode == true)
        {
            HideBar();
        }
    }

    public void ChangePowerBar(int level)
    {
        cAnimator.SetInteger("WeaponLevel", level + 1);
    }

    public void HideBar()
    {
        gameObject.SetActive(false);
    }
}
