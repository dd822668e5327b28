/*
 * Switches the start prompt between its with-credits and without-credits versions, and starts play
 * when the fire input is pressed. Each time it is enabled, it may spend a consolation credit for a
 * low final score, then reads ArcadeCredits to pick a version. PlayerAddedCredits switches to the
 * with-credits version later. Update polls the input every frame until a press with credits
 * disables the component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ArcadeIcon : MonoBehaviour
{
    public static ArcadeIcon reference;

    bool showDialogue = true;

    bool playerHasCredits;

	[SerializeField] private string pressToPlayStringTitle = "PRESS TO START";
	[SerializeField] private string pressToPlayStringGame = "PLAY AGAIN";

	[SerializeField] private ButtonObject selectionWithCredits;
	[SerializeField] private ButtonObject selectionWithoutCredits;

	[SerializeField] private ButtonOutput buttonOutputWithCredits;
	[SerializeField] private ButtonOutput buttonOutputWithoutCredits;

	[SerializeField] private Animator pressToStartAnimator;
	[SerializeField] private Text pressToPlayText;

	[SerializeField] private bool isTitleScreen;

	[SerializeField] private AudioClip soundEffect;

	private void Awake()
	{
        reference = this;

		if (isTitleScreen)
		{
			showDialogue = true;
		} else {
			showDialogue = false;
		}
	}

	private void OnEnable()
	{
		if (!App.IsSpecialEventBuild())
		{
			ScoreManager sm = ScoreManager.instance;
			if (sm != null)
			{
				// Outside special event builds, a final score under the threshold spends a
				// consolation credit before the credit count below is read.
				if (sm.GetFinalScore() < ArcadeCredits.instance.GetConsolationCreditThreshold())
				{
					ArcadeCredits.instance.UseConsolationCredit ();
				}
			}
		}

        if (ArcadeCredits.instance.GetCredits() > 0)
		{
			UpdateIconWithCredits ();
		} else {
			ArcadeCredits.instance.ResetConsolationCredits ();
			UpdateIconWithoutCredits();
		}
	}

	public void PlayerAddedCredits()
	{
		UpdateIconWithCredits ();
	}

	void UpdateIconWithCredits()
	{
		playerHasCredits = true;
		selectionWithCredits.gameObject.SetActive (true);
		selectionWithoutCredits.gameObject.SetActive (false);

		pressToStartAnimator.SetTrigger ("showButton");

        if (isTitleScreen)
        {
            pressToPlayText.text = pressToPlayStringTitle;
        } else {
            pressToPlayText.text = pressToPlayStringGame;
        }


	}

	void UpdateIconWithoutCredits()
	{
		playerHasCredits = false;
		selectionWithCredits.gameObject.SetActive (false);
		selectionWithoutCredits.gameObject.SetActive (true);
	}
	
	private void Update()
	{
		CheckFireButton ();
	}

	void CheckFireButton()
	{
		if(Input.GetKeyDown("joystick button 0") || Input.GetKeyDown("space"))
		{
			if (playerHasCredits)
			{
				AudioPlayer.PlaySoundEffectDucked(soundEffect, 0f);
				selectionWithCredits.ActivateButton ();
				// Disabling the component stops Update, so holding or repeating the press cannot
				// activate the button again until the component is re-enabled.
				this.enabled = false;
			}
		}
	}
}
