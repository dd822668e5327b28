/*
 * Ties the player's movement, weapon, input and demo components together. Update drives movement
 * and edge wrapping while the player is alive, and SwitchNShoot reverses direction and fires.
 * KillPlayer shuts the other components down and notifies GameController, and the powerup calls
 * raise or lower weapon power.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [Header("Sprite")]
    [SerializeField]
    private Sprite shipSpriteMoving;
    [SerializeField]
    private SpriteRenderer cSpriteRenderer;

    [Header("References")]
    [SerializeField]
    private Collider cCollider;
    [SerializeField]
    private PlayerMovement cPlayerMovement;
    [SerializeField]
    private PlayerWeapon cPlayerWeapon;
    [SerializeField]
    private FlashComponent cPowerupFlash;
    [SerializeField]
    private PlayerGameplayInput cPlayerGameplayInput;
    private PlayerDemo cPlayerDemo;

    private int direction = 1;

    private bool alive = true;

    private bool demoMode = false;

    void Start()
    {
        this.cPlayerMovement.enabled = true;
        this.cSpriteRenderer.sprite = this.shipSpriteMoving;

        // The credit is skipped only if EnableDemoMode ran before Start.
        if (!this.demoMode)
        {
            if (App.instance.appConfig.platform == Platform.Arcade)
            {
                ArcadeCredits.instance.SubtractCredit();
            }
        }
    }

    /// <summary>
    /// Marks the player as a demo, so credits and switch stats are left untouched, and turns on
    /// PlayerDemo to drive the player.
    /// </summary>
    public void EnableDemoMode()
    {
        this.demoMode = true;
        this.cPlayerDemo = GetComponent<PlayerDemo>();
        this.cPlayerDemo.enabled = true;
    }

    void Update()
    {
        // Movement stops once KillPlayer clears alive.
        if (this.alive)
        {
            this.cPlayerMovement.Move();
            this.cPlayerMovement.WraparoundEdges();
        }
    }

    public void SwitchNShoot(bool doSwitch, bool doShoot)
    {
        if (doSwitch)
        {
            this.InvertDirection();
            if (!this.demoMode)
            {
                // Switches made in demo mode are not counted.
                Stats.instance.statSwitches++;
            }
        }
        if (doShoot)
        {
            this.cPlayerWeapon.Shoot();
        }
    }

    public void KillPlayer()
    {
        this.alive = false;
        this.cCollider.enabled = false;
        this.cPlayerMovement.enabled = false;
        this.cPlayerWeapon.enabled = false;
        // Disabling input stops further presses from reaching SwitchNShoot.
        this.cPlayerGameplayInput.enabled = false;

        // Callback controller
        GameController.instance.PlayerDied();
    }

    public void CollectPowerup()
    {
        this.cPowerupFlash.StartFlashing();
        this.cPlayerWeapon.IncreasePower();
    }

    public void MissPowerup()
    {
        this.cPlayerWeapon.DecreasePower();
    }

    /// <summary>
    /// Direction and the sprite's flipX are toggled together so the sprite keeps matching travel;
    /// direction starts at 1 and is only ever 1 or -1.
    /// </summary>
    private void InvertDirection()
    {
        this.direction = -this.direction;
        this.cSpriteRenderer.flipX = !this.cSpriteRenderer.flipX;
    }

    public int GetDirection()
    {
        return this.direction;
    }

    public bool GetDemoMode()
    {
        return this.demoMode;
    }
}
