/*
 * Handles one boss eye. Opening plays its animation only when the eye is closed. Damage marks the
 * eye closed, reports the hit to the boss so it can count it, and disables the object until the
 * boss reactivates it.
 */
using UnityEngine;

// attached to Boss's eyes
public class BossEye : MonoBehaviour
{
    [SerializeField] private Boss cBoss;
    [SerializeField] private Animator cAnimator;

    private bool open = false;


    public void DamageEye()
    {
        open = false;
        cBoss.OneEyeDamaged(this);
        cAnimator.Play("Close");
        gameObject.SetActive(false);
    }


    public void OpenEye ()
    {
        if (!open)
        {
            open = true;
            cAnimator.Play("Open");
        }
    }


    public bool EyeIsOpen ()
    {
        return open;
    }
}
