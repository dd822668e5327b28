/*
 * Pickup that is either a weapon powerup or a shield. It falls either through MoveConstantly or
 * through Rigidbody gravity, switched by UsePhysicsFall and UseNormalFall, and a shield switches
 * to physics in Awake. Collecting it reports the pickup's x position to GameController.
 */
using UnityEngine;

public class Powerup : MonoBehaviour
{
    private enum PowerupType { Weapon, Shield };
    [SerializeField]
    private PowerupType powerupType = PowerupType.Weapon;

    [SerializeField]
    private Rigidbody cRigidbody;
    [SerializeField]
    private MoveConstantly cMoveConstantly;

    private void Awake()
    {
        if (powerupType == PowerupType.Shield)
        {
            UsePhysicsFall();
        }
    }

    public void UsePhysicsFall()
    {
        if (cMoveConstantly != null)
        {
            cMoveConstantly.enabled = false;
        }        
        // Gravity only acts on a non-kinematic body, so both flags are set together.
        cRigidbody.useGravity = true;
        cRigidbody.isKinematic = false;
    }

    public void UseNormalFall()
    {
        cMoveConstantly.enabled = true;
        cRigidbody.useGravity = false;
        cRigidbody.isKinematic = true;
    }

    public void CollectPowerup()
    {
        if (powerupType == PowerupType.Weapon)
        {
            GameController.instance.CollectedPowerup(transform.position.x);
        }
        else if (powerupType == PowerupType.Shield)
        {
            GameController.instance.CollectedShield(transform.position.x);
        }

    }
}
