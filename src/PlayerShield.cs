/*
 * Gives the player one hit of protection. ActivateShield shows the shield and makes the player's
 * ObjectDeath ignore contacts, and the first qualifying contact starts a hit state with effects
 * and an expiry time. Once that time passes, Update ends the shield, restores vulnerability and
 * tells GameController.
 */
using UnityEngine;

public class PlayerShield : MonoBehaviour
{
    [SerializeField]
    private Animator cAnimator;

    [SerializeField]
    private Collider cCollider;

    [SerializeField]
    private SpriteRenderer cSpriteRenderer;

    [SerializeField]
    private ParticleSystem cParticles;

    [SerializeField]
    private float expiryDelayOnHit = 2f;

    [SerializeField]
    private FlashComponent cFlashComponent;

    [SerializeField]
    private Collider cPlayerCollision;

    [SerializeField]
    private ObjectDeath cPlayerObjectDeath;

    [SerializeField]
    private AudioClip soundOnActivate;

    [SerializeField]
    private AudioClip soundOnHit;

    private float expiryTime;

    private bool shieldActive;

    private bool shieldHit;

    public void ActivateShield()
    {
        this.shieldActive = true;
        this.cCollider.enabled = true;
        this.cSpriteRenderer.enabled = true;
        // While this is true, the player's ObjectDeath ignores every trigger contact, so the
        // shield absorbs hits that would otherwise kill the player.
        this.cPlayerObjectDeath.invincible = true;
        this.cAnimator.Play("Appear");

        AudioPlayer.PlaySoundEffectNormal(this.soundOnActivate, AudioPlayer.defaultPitchVariance);
    }

    private void ShieldHit()
    {
        this.shieldHit = true;
        this.cAnimator.Play("Hit");

        AudioPlayer.PlaySoundEffectDucked(this.soundOnHit, AudioPlayer.defaultPitchVariance);

        // Shield FX
        this.cParticles.Play();
        this.cFlashComponent.StartFlashing();

        // Expiry delay
        this.expiryTime = Time.time + this.expiryDelayOnHit;

        // Banner text
        GameplayText.instance.ShieldHit(this.transform.position.x);
    }

    private void Update()
    {
        // Expiry is checked only after a hit, so a shield that is never struck does not run out.
        if (this.shieldHit && this.shieldActive)
        {
            if (Time.time >= this.expiryTime)
            {
                this.DeactivateShield();
            }
        }
    }

    private void DeactivateShield()
    {
        this.shieldActive = false;
        this.shieldHit = false;
        this.cCollider.enabled = false;
        this.cSpriteRenderer.enabled = false;
        this.cPlayerObjectDeath.invincible = false;
        this.cParticles.Stop();
        this.cFlashComponent.StopFlashing();

        // Report to game controller
        GameController.instance.LostShield();

        // Disable self
        this.enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // Immediate consequence of player collision
        if (this.shieldActive && !this.shieldHit)
        {
            if (other.CompareTag("Enemy") || other.CompareTag("Vomit") || other.CompareTag("InstantDeath"))
            {
                this.ShieldHit();
            }
        }
    }
}
