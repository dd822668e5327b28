/*
 * Moves the object by a fixed velocity every frame, scaled by the game's time step, and lets other
 * code read or change that velocity's horizontal sign and its x and y parts.
 */
using UnityEngine;

public class MoveConstantly : MonoBehaviour
{
    [SerializeField]
    private Vector3 movement;

    private float smoothMovementCompensator = 50f;

    public bool showDebugLogs;

    private Transform mTransform;

    void Start()
    {
        this.mTransform = this.transform;
        // Overrides whatever value was set in the inspector.
        this.showDebugLogs = false;
    }

    void Update()
    {
        // The factor of 50 makes movement an amount per fiftieth of a second: an x of 0.1 travels
        // 5 units per scaled second.
        this.mTransform.position += this.movement * this.smoothMovementCompensator * GameSpeed.gameScaledDeltaTime;
    }

    public int GetDirection()
    {
        if (this.movement.x > 0)
        {
            return 1;
        }
        else if (this.movement.x < 0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public void SetMovement(Vector3 newMovement)
    {
        this.movement = newMovement;
    }

    /// <summary>
    /// Flips only when the requested sign disagrees with the current x. A zero x stays zero because
    /// no branch changes it, and a dir of 0 only logs an error.
    /// </summary>
    public void SetDirection(int dir)
    {
        if (dir > 0 && this.movement.x < 0)
        {
            this.InvertHorizontalDirection();
        }
        else if (dir < 0 && this.movement.x > 0)
        {
            this.InvertHorizontalDirection();
        }
        else if (dir == 0)
        {
            Debug.LogError(this.gameObject.name + " told to SetDirection() with a value of 0. Pass in a positive or negative value.");
        }
    }

    public void InvertHorizontalDirection()
    {
        this.movement.x = -this.movement.x;
    }

    public float GetDownwardSpeed()
    {
        return this.movement.y;
    }

    public void SetDownwardSpeed(float newSpeed)
    {
        this.movement.y = newSpeed;
    }

    public float GetStrafeSpeed()
    {
        return this.movement.x;
    }

    public void SetStrafeSpeed(float newSpeed)
    {
        this.movement.x = newSpeed;
    }
}
