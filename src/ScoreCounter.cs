/*
 * Shows the running score and sector during play, then swaps to an end screen with the final score
 * and, past sector 1, a sector bonus and multiplier. Awake resets the text and hides the end
 * elements. ScoreAdded and SectorIncreased update and bounce the live numbers. PlayerDied hides
 * them and recolours the text, and ShowFinalScore then fills in the final values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCounter : MonoBehaviour
{
    public static ScoreCounter instance;

	//Background
	[SerializeField] private GameObject backgroundOnEnd;

	[SerializeField] private SetSpriteColourByIndex[] textColourers;

	//Staring Score, displayed during play
	[Header("Score")]
	[SerializeField] private Text scoreText;

	//Final Score, displayed after player dies
	[SerializeField] private Text scoreTextFinal;
	[SerializeField] private GameObject scoreHeader;

	[SerializeField]
	private Animation scoreAnimation;

    //Sectors
	[Header("Sector")]
	[SerializeField] private Text sectorText;
    [SerializeField]
    private Animation sectorAnimation;

	//Sector Group, to pause the animator when the game isn't working
	[SerializeField] private GameObject sectorGroup;

	//Final Text
	[Header("Final Score")]
	[SerializeField] private Text finalSectorText;
	[SerializeField] private Text finalMultiplierText;
	[SerializeField] private GameObject finalDetailsGroup;

	[SerializeField] private CycleThroughObjectsOnTimer cycler;

	string finalSectorTextString;
	string finalMultiplierTextString;

	private void Awake()
	{
        instance = this;

		Initialise();
	}

	private void Initialise()
	{
		backgroundOnEnd.SetActive(false);
		sectorGroup.SetActive(true);
		finalDetailsGroup.SetActive(false);
		scoreTextFinal.gameObject.SetActive(false);

        // The sector group ends up hidden here, and the first SectorIncreased call shows it.
        sectorGroup.SetActive(false);

		scoreText.text = "0";
        sectorText.text = "1";
	}

	public void ScoreAdded(int newScore)
	{
		scoreText.text = newScore.ToString ();
        scoreAnimation.Play("ScoreBounce");
	}

	public void SectorIncreased(int newSector)
	{
		sectorText.text = newSector.ToString ();
        sectorGroup.SetActive(true);
        sectorAnimation.Play("ScoreBounce");
	}

	public void PlayerDied()
	{

		backgroundOnEnd.SetActive(true);
        ColouredSpriteType textColour = ColouredSpriteType.Background;

        //Check whether the player has been tampering with the game
        if (AntiCheat.instance != null && AntiCheat.instance.PlayerIsFiddling())
        {
            // The text colour switches from the background type to the alien type when AntiCheat
            // reports tampering. The null check lets this run in scenes that have no AntiCheat.
            textColour = ColouredSpriteType.Alien;
        }


        for (int i = 0; i < textColourers.Length; i++)
        {
            textColourers[i].ChangeSpriteType(textColour);
        }

		scoreHeader.SetActive(false);
		scoreText.gameObject.SetActive(false);
        sectorGroup.SetActive(false);
	}

	public void ShowFinalScore(int _finalScore, int _finalSector, string _finalMultiplierString)
	{
		scoreTextFinal.text = _finalScore.ToString ();
		scoreTextFinal.gameObject.SetActive (true);

		// A run that ended in sector 1 shows only the final score. For example, a run ending in
		// sector 3 replaces each $$$ in the translated string with 3, fills in the multiplier text
		// and starts the cycler.
		if (_finalSector > 1)
		{
            finalSectorTextString = I2.Loc.LocalizationManager.GetTranslation("GAMEPLAY_SectorBonus");
            if (finalSectorTextString.Contains("$$$"))
            {
                finalSectorTextString = finalSectorTextString.Replace("$$$", _finalSector.ToString());
            }

			finalSectorText.text = finalSectorTextString;
			
			finalMultiplierTextString = _finalMultiplierString;
			finalMultiplierText.text = finalMultiplierTextString;

			finalDetailsGroup.SetActive(true);

			cycler.StartCycling ();
		}
	}
}
