/*
 * Pushes the object upward by a fixed amount over a short time. StartKnockback fixes the start and
 * end points and enables the component, and Update then interpolates between them each frame until
 * the duration ends and the component disables itself.
 */
using UnityEngine;

public class Knockback : MonoBehaviour
{
    [SerializeField]
    private float knockback = 2f;

    [SerializeField]
    private float maxKnockbackHeight = 9.5f;

    [SerializeField]
    private float knockbackDuration = 0.1f;

    private float bottomHeight = -2.5f;

    private Transform mTransform;

    private Vector3 knockbackOrigin;
    private Vector3 knockbackTarget;

    private float knockbackCurrentTime;

    void Awake()
    {
        this.mTransform = this.transform;
        // Stays disabled until StartKnockback, so Update does no interpolation at rest.
        this.enabled = false;
    }
    
    public void StartKnockback()
    {
        float knockbackHeight = this.mTransform.position.y + this.knockback;
        // Example: from y 8.5 the raw target of 10.5 is clamped to 9.5.
        knockbackHeight = Mathf.Clamp(knockbackHeight, this.bottomHeight, this.maxKnockbackHeight);

        this.knockbackOrigin = this.mTransform.position;
        this.knockbackTarget = new Vector3(this.transform.position.x, knockbackHeight, 0f);
        this.knockbackCurrentTime = 0f;

        this.enabled = true;
    }
    
    void Update()
    {
        this.DoKnockback();
    }

    private void DoKnockback()
    {
        this.knockbackCurrentTime += GameSpeed.gameScaledDeltaTime;

        if (this.knockbackCurrentTime >= this.knockbackDuration)
        {
            // Clamping the time makes the last frame's fraction exactly 1, so the object lands on
            // the target instead of overshooting it.
            this.knockbackCurrentTime = this.knockbackDuration;

            this.enabled = false;
        }

        float fulfilment = this.knockbackCurrentTime / this.knockbackDuration;

        this.mTransform.position = Vector3.Lerp(this.knockbackOrigin, this.knockbackTarget, fulfilment);
    }
}
