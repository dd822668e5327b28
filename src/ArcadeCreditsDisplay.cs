/*
 * Shows the arcade credit count or a free play label, and toggles the consolation-credit and
 * staff-control text. Awake reads credits and free play from ArcadeCredits; the static reference
 * lets other code push later changes through UpdateCreditsText and SetFreePlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcadeCreditsDisplay : MonoBehaviour
{
    public static ArcadeCreditsDisplay reference;


	[SerializeField] private Text creditsText;
	[SerializeField] private Animator cAnimator;

	[SerializeField] private GameObject freePlayOn;
	[SerializeField] private GameObject freePlayOff;

	[SerializeField] private GameObject consolationCreditText;

	[SerializeField] private GameObject staffControlsParent;
	[SerializeField] private Text staffControlsText;

	int tempCredits;
	bool tempFreePlay;

	private void Awake()
	{
		reference = this;

		// This runs while tempFreePlay is still false, so the count is always written and cached
		// once, ready for a later return from free play.
		UpdateCreditsText(ArcadeCredits.instance.GetCredits(), false);
		tempFreePlay = ArcadeCredits.instance.GetFreePlay();
		SetFreePlay(tempFreePlay);
		
		staffControlsParent.SetActive(false);
	}

	public void UpdateCreditsText(int credits, bool showAnimation)
	{
		// During free play updates are dropped, so tempCredits keeps the last count shown before
		// free play began.
		if (!tempFreePlay)
		{
			tempCredits = credits;
			creditsText.text = credits.ToString();

			if (showAnimation)
				cAnimator.SetTrigger("CreditAdded");
		}
	}

	public void SetFreePlay(bool freePlay)
	{
		tempFreePlay = freePlay;
		if (freePlay)
		{
			freePlayOff.SetActive (false);

			//If it's a special event build, don't hide the credits, nor turn it to Free Play
			if (!App.IsSpecialEventBuild())
			{
				creditsText.text = "FREE PLAY";
				freePlayOn.SetActive (true);
			}

		} else {
			UpdateCreditsText (tempCredits, false);
			freePlayOff.SetActive (true);
			freePlayOn.SetActive (false);
		}
	}

	public void SetConsolationCreditTextVisible(bool visible)
	{
		consolationCreditText.SetActive (visible);
	}

	public void ShowStaffControlsText(string text)
	{
		staffControlsText.text = text;
		staffControlsParent.SetActive (true);
	}
}
