using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Use this to flash one or more components on and off
/// </summary>
public class FlashComponent : MonoBehaviour
{
	bool currentActiveState = true;

	float flashTimeOffExpiry;
	float flashTimeOnExpiry;	

	[SerializeField]
	private bool flashOnEnable = true;

	[SerializeField]
	private bool leaveComponentsActiveOnFinish;

	[SerializeField]
	private float flashTimeOff = 0.5f;
	[SerializeField]
	private float flashTimeOn = 0.5f;
	[SerializeField]
	private int numberOfFlashes = 0;

	int flashesDone;

    bool isFlashing;

	[Header("Components to Flash")]

	//Text
	[SerializeField]
	private bool flashText;
	[SerializeField]
	private Text cText;

	//Image
	[SerializeField]
	private bool flashImage;
	[SerializeField]
	private Image cImage;

	//Renderer
	[SerializeField]
	private bool flashRenderer;
	[SerializeField]
	private Renderer cRenderer;

	private void OnEnable()
	{
		if (flashOnEnable)
		{
			StartFlashing();
		}
	}

	public void StartFlashing()
	{
		flashesDone = 0;
		flashTimeOnExpiry = 0.0f;
		flashTimeOffExpiry = 0.0f;
		isFlashing = true;

		TurnOn();
	}

	public void StopFlashing()
	{
		isFlashing = false;
		SetComponentsActive(leaveComponentsActiveOnFinish);
	}

	/// <summary>
	/// Turns on the predefined components that should flash
	/// </summary>
	void TurnOn()
	{
		flashTimeOnExpiry = Time.time + flashTimeOn;
		SetComponentsActive(true);

	}

	/// <summary>
	/// Turns off the predefined components that should flash
	/// </summary>
	void TurnOff()
	{
		flashTimeOffExpiry = Time.time + flashTimeOff;
		SetComponentsActive(false);

		//If a number of flashes is set, add that flash cycle to the count.
		if (numberOfFlashes > 0)
		{
			flashesDone += 1;
		}
	}

	/// <summary>
	/// Finds the predefined components to follow and then sets their "enabled" booleans
	/// </summary>
	void SetComponentsActive(bool state)
	{
		//Text
		if (flashText)
		{
			cText.enabled = state;
		}

		//Image
		if (flashImage)
		{
			cImage.enabled = state;
		}

		//Renderer
		if (flashRenderer)
		{
			cRenderer.enabled = state;
		}

		//Update the flag bool
		currentActiveState = state;
	}

	private void Update()
	{
		if (isFlashing)
		{
			//If we are on, and the expiry time has been reached, turn off
			if (currentActiveState && (Time.time >= flashTimeOnExpiry))
			{
				TurnOff();

				//If we are off, and the expiry time has been reached, turn on
			} else if (!currentActiveState && (Time.time >= flashTimeOffExpiry)){

				TurnOn();
			}

			//If a number of flashes is set...
			if (flashesDone >= numberOfFlashes && numberOfFlashes > 0)
			{
				//Then stop it
				StopFlashing();
			}

		}
	}


}
