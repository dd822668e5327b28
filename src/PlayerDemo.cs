/*
 * Steers the player in demo mode. It picks a target x between the current position and an edge at
 * plus or minus 3.25, and reverses and shoots each time the player passes that target in its
 * direction of travel.
 */
using UnityEngine;

public class PlayerDemo : MonoBehaviour
{
    [SerializeField]
    private Player player;

    private float demoScreenMax = 3.25f;

    private float demoTargetPos;

    void Start()
    {
        this.SetRandomTargetPos();
    }

    void Update()
    {
        this.CheckDemoMovement();
    }

    private void CheckDemoMovement()
    {
        if (this.player.GetDirection() > 0)
        {
            if (this.transform.position.x > this.demoTargetPos)
            {
                this.ReachedTarget();
            }
        }
        else if (this.player.GetDirection() < 0)
        {
            if (this.transform.position.x < this.demoTargetPos)
            {
                this.ReachedTarget();
            }
        }
    }

    private void ReachedTarget()
    {
        // Flipping the edge first puts the next target on the side the player now turns toward.
        // For example, passing a target of 2 while heading right draws the next target from
        // between 2 and -3.25.
        this.demoScreenMax = -this.demoScreenMax;
        this.SetRandomTargetPos();
        this.player.SwitchNShoot(true, true);
    }

    private void SetRandomTargetPos()
    {
        this.demoTargetPos = Random.Range(this.transform.position.x, this.demoScreenMax);
    }
}
