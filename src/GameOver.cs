/*
 * Runs the end-of-game sequence that GameController.PlayerDied starts. After a final dialogue line
 * and a short pause it computes the final score, applying the sector multiplier past sector 1,
 * inserts it into the local high-score table if it beats an entry, then reveals the ten rows one
 * at a time. The reveal can be skipped while cGenericAnyInput is enabled; either way
 * FinishGameOverSequence saves stats, posts online results, shows the retry buttons and, on arcade
 * or special-event builds, starts an idle reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Prime31;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public static GameOver instance;

    [SerializeField] private GameObject gameOverButtons;
    [SerializeField] private Button retryButton;

    [Header("Score Counter")]
    [SerializeField] private float idleResetDelay = 90f;

    [Header("Escape to Reset")]
    [SerializeField] private ButtonOutput resetButton;

    [SerializeField] private GenericAnyInput cGenericAnyInput;

    private ObscuredInt finalScore;
    private ObscuredInt finalSector;
    /// <summary>
    /// Set when the score enters the high-score table; on mobile it shows the rate icon instead of
    /// an ad.
    /// </summary>
    private bool showRateIcon;

    [SerializeField] PlusMenuIcon plusMenuIcon;
    [SerializeField] AudioClip newHighScoreSound;
    private Color32 highScoreTextColour = new Color32(255, 255, 0, 255);
    /// <summary>
    /// Delay between row reveals; ten rows plus the final pause take about 0.88 seconds.
    /// </summary>
    private float highScoreDelay = 0.08f;

    [Header("High Scores (x5)")]
    [SerializeField] private RectTransform highScoreTable;
    [SerializeField] private Text[] highScoreNames;
    [SerializeField] private Text[] highScoreKills;
    
    [Header("High Scores (x10)")]
    [SerializeField] private RectTransform highScoreTable10;
    [SerializeField] private Text[] highScoreNames10;
    [SerializeField] private Text[] highScoreKills10;

    private void Awake()
    {
        instance = this;
        highScoreTextColour = ColourManager.GetChosenColour(ColouredSpriteType.Powerup);
        gameOverButtons.SetActive(false);
    }

    public void TriggerGameOver()
    {    
        StartCoroutine(GameOverSequence());
    }

    /// <summary>
    /// Skipping is enabled only after the reveal coroutine has started, so StopAllCoroutines in
    /// SkipGameOverSequence never cuts this coroutine short.
    /// </summary>
    IEnumerator GameOverSequence()
    {
        ShowFinalDialogue();
        yield return new WaitForSeconds(1.3f);
        PrepareGameOverSequence();
        StartCoroutine(RevealHighScoresOneByOne());
        SetSkipAllowed(true);
    }

    /// <summary>
    /// Clears all ten rows and shows the empty table, then writes any new high score into the table
    /// before the reveal fills the rows.
    /// </summary>
    private void PrepareGameOverSequence()
    {
        finalScore = ScoreManager.instance.GetFinalScore();
        finalSector = GameController.instance.GetSector();

        string multiplierText;
        if (finalSector > 1)
        {
            multiplierText = ApplyMultiplier();
        }
        else
        {
            multiplierText = "";
        }

        // Display current round's score.
        ScoreCounter.instance.ShowFinalScore(finalScore, finalSector, multiplierText);
        FlashBackground.instance.TurnColourOfDeathDim();

        for (int i = 0; i < highScoreNames10.Length; i++)
        {
            highScoreNames10[i].text = "";
            highScoreKills10[i].text = "";
        }
        highScoreTable10.gameObject.SetActive(true);

        int newHighScoreIndex = CompareAgainstHighScores();
        if (newHighScoreIndex > -1) AddScoreToHighScores(newHighScoreIndex);
    }

    

    /// <summary>
    /// One wait per row and one more before finishing; count matches the ten text fields of the
    /// larger table.
    /// </summary>
    private IEnumerator RevealHighScoresOneByOne()
    {
        const int count = 10;
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(highScoreDelay);
            RevealHighScore(i);
        }
        yield return new WaitForSeconds(highScoreDelay);
        FinishGameOverSequence();
    }

    private void ForceRevealAllHighScores()
    {
        const int count = 10;
        for (int i = 0; i < count; i++)
        {
            RevealHighScore(i);
        }
        FinishGameOverSequence();
    }

    private void FinishGameOverSequence()
    {
        // Turned off first so a further input cannot call SkipGameOverSequence and finish the
        // sequence a second time.
        SetSkipAllowed(false);
        Stats.instance.SaveAllStats();

        // Online results are posted only when the anti-cheat component exists and PlayerIsFiddling
        // returns false.
        if (AntiCheat.instance != null && !AntiCheat.instance.PlayerIsFiddling())
        {
            switch (App.instance.appConfig.platform)
            {
                case Platform.MobileStore:
                    MobileStoreOnlineStuff();
                    break;
                case Platform.Steam:
                    SteamOnlineStuff();
                    break;
            }
        }

        gameOverButtons.SetActive(true);

        if (App.instance.appConfig.platform != Platform.Arcade)
        {
            retryButton.OnSelect(null);
        }
        
        if (idleResetDelay > 0 && (App.instance.appConfig.platform == Platform.Arcade || App.IsSpecialEventBuild()))
        {
            StartCoroutine(IdleResetDelay());
        }
    }

    IEnumerator IdleResetDelay()
    {
        yield return new WaitForSeconds(idleResetDelay);
        resetButton.OnButtonPressed();
    }


    private void SetSkipAllowed(bool allowed)
    {
        cGenericAnyInput.enabled = allowed;
    }

    /// <summary>
    /// Stops the timed reveal, and any other coroutine on this component, then fills every row and
    /// finishes at once.
    /// </summary>
    public void SkipGameOverSequence()
    {
        SetSkipAllowed(false);
        StopAllCoroutines();
        ForceRevealAllHighScores();
    }

    private void ShowFinalDialogue()
    {
        // Needs at least ten high-score entries. A score equal to the tenth earns a good line,
        // while CompareAgainstHighScores needs a strictly higher score to enter the table.
        ObscuredInt lowestScoreAllowed = LocalHighScores.instance.localHighScores[9].Score;
        if (ScoreManager.instance.GetFinalScore() >= lowestScoreAllowed) GameController.instance.ShowGoodGameOverLine();
        else
        {
            GameController.instance.ShowBadGameOverLine();
        }
    }

    /// <summary>
    /// Example: a base score of 1000 with multiplier 1.25 sets finalScore to 1250 and returns the
    /// text 1000 + 25%.
    /// </summary>
    private string ApplyMultiplier()
    {
        ObscuredInt preMultipliedScore = ScoreManager.instance.GetBaseScore();
        ObscuredFloat multiplyAmount = ScoreManager.instance.GetMultiplier();
        ObscuredFloat preRoundedScore = preMultipliedScore * multiplyAmount;
        finalScore = Mathf.RoundToInt(preRoundedScore);

        ObscuredFloat bonusAsPercentage = (multiplyAmount - 1) * 100;
        string returnString = preMultipliedScore.ToString() + " + " + bonusAsPercentage + "%";
        return returnString;
    }

    /// <summary>
    /// Walks up from the lowest entry, stops at the first one the score doesn't beat, and returns
    /// the highest place won or -1. With scores 100, 80, 60, 40, 20 and a final score of 70, it
    /// passes 20, 40 and 60, stops at 80 and returns 2; a tie never displaces an existing entry.
    /// </summary>
    private int CompareAgainstHighScores()
    {
        int newHighScoreIndex = -1;

        for (int i = LocalHighScores.instance.localHighScores.Count - 1; i >= 0; i--)
        {
            if (finalScore <= LocalHighScores.instance.localHighScores[i].Score)
                break;

            showRateIcon = true;
            newHighScoreIndex = i;
        }
        return newHighScoreIndex;
    }

    /// <summary>
    /// Inserts and saves the entry, then makes the matching row flash in the highlight colour with
    /// a sound.
    /// </summary>
    private void AddScoreToHighScores(int index)
    {
        // Save the player's name to the highscores
        string newName = NameManager.instance.GetName();

        // Add the score at correct place in the high scores
        LocalHighScores.instance.AddNewScoreAtIndex(index, finalScore, newName);
        LocalHighScores.instance.PushScoresToSaveData();

        // Set colour, put on blinky.
        highScoreKills10[index].color = highScoreTextColour;
        highScoreKills10[index].gameObject.GetComponent<FlashComponent>().enabled = true;
        highScoreNames10[index].color = highScoreTextColour;
        highScoreNames10[index].gameObject.GetComponent<FlashComponent>().enabled = true;

        AudioPlayer.PlaySoundEffectDucked(newHighScoreSound, 0f);
    }
        
    private void RevealHighScore(int i)
    {
        string shownName = LocalHighScores.instance.localHighScores[i].Name;
        // Leading # characters are stripped from stored names before display.
        shownName = shownName.TrimStart('#');

        highScoreNames10[i].text = shownName;
        highScoreKills10[i].text = LocalHighScores.instance.localHighScores[i].Score.ToString();
    }

    /// <summary>
    /// Posts score and sector and evaluates achievements; a new high score swaps the plus icon for
    /// a rate prompt, otherwise an interstitial or banner ad may show when ads are enabled.
    /// </summary>
    private void MobileStoreOnlineStuff()
    {
        MobileStoreServices.instance.PostToLeaderboardObscured(finalScore, "leaderboard_best_score");
        MobileStoreServices.instance.PostToLeaderboardObscured(finalSector, "leaderboard_furthest_sector");

        AchievementTracker.instance.EvaluateStatsForUnlocks(finalScore);

        if(showRateIcon)
        {
            // If this is a high-score, then prompt for a rate instead.
            plusMenuIcon.ChangeToRateIcon();
        }
        else
        {
            if (App.GetShowAds())
            {
                // Ads!
                if (AdLogic.instance.InterstitialAllowed())
                {
                    AdLogic.instance.ShowInterstitial();
                }
                else
                {
                    AdLogic.instance.ShowBanner();
                }
            }
        }
    }

    private void SteamOnlineStuff()
    {
        
    }
}
