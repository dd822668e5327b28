/*
 * Flashes the camera background for one frame, then restores the default colour, and has a death
 * colour that blocks further flashes. Update counts the flash frame: the first Update after
 * FlashForSingleFrame arms resetOnNextFrame, and the second restores defaultColour.
 */
using UnityEngine;

/// <summary>
/// Use this to control the camera background colour, through functions called from other scripts.
/// Useful for enemy, player and item hit reactions.
/// </summary>
public class FlashBackground : MonoBehaviour
{

	[SerializeField]
	private Camera cam;

	public static FlashBackground instance;

	Color flashColour = new Color(1.0f, 1.0f, 1.0f);
	Color defaultColour = new Color(0.0f, 0.0f, 0.0f);
	Color deathColour = new Color(1.0f, 0.0f, 0.0f);

	bool isFlashing;
	bool resetOnNextFrame;
	bool playerDied;

	private void Awake()
	{
		instance = this;
	}

	public void SetColours(Color normal, Color flash, Color death)
	{
		defaultColour = normal;
		flashColour = flash;
		deathColour = death;
	}

	public void FlashForSingleFrame()
	{
		if (!playerDied)
		{
			cam.backgroundColor = flashColour;
			isFlashing = true;
		}
	}

	public void TurnBackgroundToSelectedColour()
	{
		cam.backgroundColor = defaultColour;
	}

	public void TurnColourOfDeath()
	{
		cam.backgroundColor = deathColour;
        // Once this is set, FlashForSingleFrame and the reset in Update both do nothing. The death
        // colour stays until TurnColourOfDeathDim or TurnBackgroundToSelectedColour is called.
        playerDied = true;
	}

    public void TurnColourOfDeathDim()
    {
        cam.backgroundColor = defaultColour;     
    }

	private void Update()
	{
		if (isFlashing && !playerDied)
		{
			if (!resetOnNextFrame)
			{
				resetOnNextFrame = true;
			} else {
				isFlashing = false;
				resetOnNextFrame = false;

				TurnBackgroundToSelectedColour();
			}
		}
	}
}
