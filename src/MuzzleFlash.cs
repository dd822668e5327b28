using UnityEngine;

/// <summary>
/// Turns off its sprite renderer after one frame
/// </summary>
public class MuzzleFlash : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer cSpriteRenderer;

	bool disableOnNextFrame;

	private void OnEnable()
	{
		cSpriteRenderer.enabled = true;
        disableOnNextFrame = false;
	}

	private void Update()
	{
		if (disableOnNextFrame)
		{
			DisableAll();
		} else {
            disableOnNextFrame = true;
		}
	}

	void DisableAll()
	{
		cSpriteRenderer.enabled = false;
        this.enabled = false;
	}
}
