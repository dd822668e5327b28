using UnityEngine;

/// <summary>
/// Chooses a random sprite from an assigned list every frame. Also randomises the flip sign.
/// </summary>
public class RandomiseSprite : MonoBehaviour
{
	[SerializeField] SpriteRenderer[] cSpriteRenderers;
	[SerializeField] Sprite[] sprites;

	private void Update()
	{
		int randomSelection;

		foreach (SpriteRenderer sr in cSpriteRenderers)
		{
			randomSelection = Random.Range (0, sprites.Length);
			sr.sprite = sprites [randomSelection];

            sr.flipX = Random.value > 0.5f;
            sr.flipY = Random.value > 0.5f;
		}
	}
}
