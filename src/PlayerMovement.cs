/*
 * Moves the player sideways at a fixed speed in the direction Player reports, and wraps it from
 * one side of the screen to the other; Player calls Move and then WraparoundEdges each frame.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    private Player player;

    [SerializeField]
    private float moveSpeed = 0.175f;

    [SerializeField]
    private float wrapThreshold = 4.75f;

    private float smoothMovementCompensator = 50f;

    [SerializeField]
    private float playerPosYOffsetGifCapture = 0.5f;

    private Transform mTransform;

    private float playerPosY;

    private void Awake()
    {
        this.mTransform = this.transform;

        if (App.instance.gifCaptureMode) { this.mTransform.position = new Vector3(this.mTransform.position.x, this.mTransform.position.y + this.playerPosYOffsetGifCapture, 0f); }
    }

    private void Start()
    {
        // Cached in Start, after Awake has applied the capture offset, so wrapping keeps the
        // adjusted height.
        playerPosY = this.mTransform.position.y;
    }

    public void Move()
    {
        // 0.175 times 50 gives 8.75 units per scaled second, signed by direction.
        Vector3 movement = new Vector3(this.moveSpeed * this.smoothMovementCompensator * GameSpeed.gameScaledDeltaTime * this.player.GetDirection(), 0f, 0f);
        this.mTransform.position += movement;
    }

    public void WraparoundEdges()
    {
        // Past 4.75 the player reappears at -4.75 and the other way round, with y restored and z
        // set to 0.
        if (this.mTransform.position.x > this.wrapThreshold)
        {
            // Set player to wrap
            this.mTransform.position = new Vector3(-this.wrapThreshold, this.playerPosY, 0f);
        }
        else if (this.mTransform.position.x < -this.wrapThreshold)
        {
            this.mTransform.position = new Vector3(this.wrapThreshold, this.playerPosY, 0f);
        }
    }
}
