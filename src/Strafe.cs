/*
 * Bounces an object between -screenBoundary and +screenBoundary on x by flipping its
 * MoveConstantly direction. It starts heading toward the centre from whichever side it spawns on,
 * and a boss also flips its Boss direction.
 */
using UnityEngine;

public class Strafe : MonoBehaviour
{
    [SerializeField]
    private float screenBoundary = 3f;
    [SerializeField]
    private MoveConstantly cMoveConstantly;
    [SerializeField]
    private bool isBoss = false;

    private Boss cBoss;

    private Transform mTransform;

    private void Awake()
    {
        mTransform = transform;

        if (transform.position.x < 0f)
        {
            cMoveConstantly.SetDirection(1);
        }
        else
        {
            cMoveConstantly.SetDirection(-1);
        }

        if (isBoss == true)
        {
            cBoss = GetComponent<Boss>();
        }
    }

    private void LateUpdate()
    {
        int direction = cMoveConstantly.GetDirection();

        if (direction == 0)
        {
            Debug.LogError(gameObject.name + " strafe direction = 0");
            return;
        }

        // It flips only when moving outward at or past a boundary, so an object that has already
        // turned is not flipped back on the next frame. For example, at x 3.1 moving right it
        // flips; at x 3.1 moving left it does not.
        if (mTransform.position.x >= screenBoundary && direction > 0
            || mTransform.position.x <= -screenBoundary && direction < 0)
        {
            cMoveConstantly.InvertHorizontalDirection();
            if (isBoss == true)
            {
                cBoss.InvertHorizontalDirection();
            }
        }
    }
}
