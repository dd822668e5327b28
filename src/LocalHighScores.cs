/*
 * Keeps a ten-row local high-score table in memory and mirrors it to ObscuredPrefs under the keys
 * TblValue1 to TblValue10 and TblName1 to TblName10. Initialise sets the static instance and loads
 * the rows, filling any missing key from the built-in defaults. AddNewScoreAtIndex inserts a
 * player score and drops the bottom row, and PushScoresToSaveData writes the ten rows back.
 * Whether a row was entered by the player is never saved; it is worked out again on each load by
 * comparing the row's name with the default names.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LocalHighScores : MonoBehaviour
{
    public static LocalHighScores     instance;       // Static reference to this class.

    /// <summary>
    /// One row of the table; LoggedByPlayer is true for scores added through AddNewScoreAtIndex and
    /// for loaded rows whose name matches none of the default names.
    /// </summary>
    public class LocalHighScore
    {
        public ObscuredInt      Score;
        public ObscuredString   Name;
        public ObscuredBool     LoggedByPlayer;

        public LocalHighScore(ObscuredInt score, ObscuredString name, ObscuredBool loggedByPlayer)
        {
            Score = score;
            Name = name;
            LoggedByPlayer = loggedByPlayer;
        }
    }

    /// <summary>
    /// Row 0 is the top of the table and maps to TblValue1/TblName1. The save, debug and lookup
    /// methods index rows 0 to 9 directly, so the list must hold at least ten entries before they
    /// run.
    /// </summary>
    public List<LocalHighScore> localHighScores = new List<LocalHighScore>();

    /// <summary>
    /// Set in the Inspector; when true, ShowHighScoresInDebugLog prints all ten rows after each
    /// load and insert.
    /// </summary>
    [SerializeField]
    bool debugShowScoresOnGet = false;

    // Defaults...
    int defaultScore1 = 990;
    int defaultScore2 = 144;
    int defaultScore3 = 91;
    int defaultScore4 = 88;
    int defaultScore5 = 5;
    /// <summary>
    /// The default names do two jobs: they fill empty save slots, and HighScoreWasLoggedByPlayer
    /// uses them to spot rows that were not entered by the player. Renaming one changes which saved
    /// rows count as player entries.
    /// </summary>
    string defaultName1 = "#PILOT";
    string defaultName2 = "#ROVER";
    string defaultName3 = "#COMET";
    string defaultName4 = "#ORBIT";
    string defaultName5 = "#NEBULA";
    int defaultScore6 = 4;
    int defaultScore7 = 3;
    int defaultScore8 = 2;
    int defaultScore9 = 1;
    int defaultScore10 = 0;
    string defaultName6 = "#QUASAR";
    string defaultName7 = "#METEOR";
    string defaultName8 = "#PULSAR";
    string defaultName9 = "#ZENITH";
    string defaultName10 = "#VECTOR";


    /// <summary>
    /// The static instance is assigned only here, so other code must not use
    /// LocalHighScores.instance before this runs.
    /// </summary>
    public void Initialise()
    {
        instance = this;
        PullScoresFromSaveData();
    }

    // Pulls the Scores from the player's PlayerPrefs.
    public void PullScoresFromSaveData()
    {
        // First we add ten scores. These will be the local defaults if nothing is found in the player prefs.
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue1", defaultScore1), ObscuredPrefs.GetString("TblName1", defaultName1), false));
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue2", defaultScore2), ObscuredPrefs.GetString("TblName2", defaultName2), false));
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue3", defaultScore3), ObscuredPrefs.GetString("TblName3", defaultName3), false));
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue4", defaultScore4), ObscuredPrefs.GetString("TblName4", defaultName4), false));
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue5", defaultScore5), ObscuredPrefs.GetString("TblName5", defaultName5), false));
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue6", defaultScore6), ObscuredPrefs.GetString("TblName6", defaultName6), false));
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue7", defaultScore7), ObscuredPrefs.GetString("TblName7", defaultName7), false));
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue8", defaultScore8), ObscuredPrefs.GetString("TblName8", defaultName8), false));
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue9", defaultScore9), ObscuredPrefs.GetString("TblName9", defaultName9), false));
        localHighScores.Add(new LocalHighScore(ObscuredPrefs.GetInt("TblValue10", defaultScore10), ObscuredPrefs.GetString("TblName10", defaultName10), false));

        // Every row above is built with LoggedByPlayer false. This pass sets it from the name
        // alone, so a saved score under "#COMET" is treated as a default row, even if a player
        // typed that name.
        for (int i = 0; i < localHighScores.Count; i++)
        {
            if (HighScoreWasLoggedByPlayer(i))
            {
                localHighScores[i].LoggedByPlayer = true;
            }
        }

        ShowHighScoresInDebugLog();
    }

    // When the player gets a new high score for completing a level, it is added to this programatically arrayed structure...
    public void AddNewScoreAtIndex(int index, ObscuredInt score, ObscuredString name)
    {
        LocalHighScore newScore = new LocalHighScore(score, name, true);
        // Insert pushes the rows at and below index down by one. Inserting at 2 moves the old rows
        // 2 to 9 into 3 to 10.
        localHighScores.Insert(index, newScore);
        // Removing the last entry brings the list back to ten rows. With index equal to Count
        // (10), the new row is appended and then removed at once, so the table is unchanged.
        localHighScores.RemoveAt(localHighScores.Count - 1);
        ShowHighScoresInDebugLog();
    }

    // Pushes the Local Score structure back into the PlayerPrefs when necessary...
    public void PushScoresToSaveData()
    {
        // Row i is written to the key numbered i + 1. LoggedByPlayer is not written; the next load
        // rebuilds it from Name.
        ObscuredPrefs.SetInt("TblValue1", localHighScores[0].Score);
        ObscuredPrefs.SetString("TblName1", localHighScores[0].Name);

        ObscuredPrefs.SetInt("TblValue2", localHighScores[1].Score);
        ObscuredPrefs.SetString("TblName2", localHighScores[1].Name);

        ObscuredPrefs.SetInt("TblValue3", localHighScores[2].Score);
        ObscuredPrefs.SetString("TblName3", localHighScores[2].Name);

        ObscuredPrefs.SetInt("TblValue4", localHighScores[3].Score);
        ObscuredPrefs.SetString("TblName4", localHighScores[3].Name);

        ObscuredPrefs.SetInt("TblValue5", localHighScores[4].Score);
        ObscuredPrefs.SetString("TblName5", localHighScores[4].Name);

        ObscuredPrefs.SetInt("TblValue6", localHighScores[5].Score);
        ObscuredPrefs.SetString("TblName6", localHighScores[5].Name);

        ObscuredPrefs.SetInt("TblValue7", localHighScores[6].Score);
        ObscuredPrefs.SetString("TblName7", localHighScores[6].Name);

        ObscuredPrefs.SetInt("TblValue8", localHighScores[7].Score);
        ObscuredPrefs.SetString("TblName8", localHighScores[7].Name);

        ObscuredPrefs.SetInt("TblValue9", localHighScores[8].Score);
        ObscuredPrefs.SetString("TblName9", localHighScores[8].Name);

        ObscuredPrefs.SetInt("TblValue10", localHighScores[9].Score);
        ObscuredPrefs.SetString("TblName10", localHighScores[9].Name);

        // Called once, after all twenty keys have been set.
        App.SavePlayerPrefs();

    }

    public void ShowHighScoresInDebugLog()
    {
        if (debugShowScoresOnGet)
        { 
            Debug.Log("<b>HighScore 0: </b>" + localHighScores[0].Score + ", " + localHighScores[0].Name + ", " + localHighScores[0].LoggedByPlayer);
            Debug.Log("<b>HighScore 1: </b>" + localHighScores[1].Score + ", " + localHighScores[1].Name + ", " + localHighScores[1].LoggedByPlayer);
            Debug.Log("<b>HighScore 2: </b>" + localHighScores[2].Score + ", " + localHighScores[2].Name + ", " + localHighScores[2].LoggedByPlayer);
            Debug.Log("<b>HighScore 3: </b>" + localHighScores[3].Score + ", " + localHighScores[3].Name + ", " + localHighScores[3].LoggedByPlayer);
            Debug.Log("<b>HighScore 4: </b>" + localHighScores[4].Score + ", " + localHighScores[4].Name + ", " + localHighScores[4].LoggedByPlayer);
            Debug.Log("<b>HighScore 5: </b>" + localHighScores[5].Score + ", " + localHighScores[5].Name + ", " + localHighScores[5].LoggedByPlayer);
            Debug.Log("<b>HighScore 6: </b>" + localHighScores[6].Score + ", " + localHighScores[6].Name + ", " + localHighScores[6].LoggedByPlayer);
            Debug.Log("<b>HighScore 7: </b>" + localHighScores[7].Score + ", " + localHighScores[7].Name + ", " + localHighScores[7].LoggedByPlayer);
            Debug.Log("<b>HighScore 8: </b>" + localHighScores[8].Score + ", " + localHighScores[8].Name + ", " + localHighScores[8].LoggedByPlayer);
            Debug.Log("<b>HighScore 9: </b>" + localHighScores[9].Score + ", " + localHighScores[9].Name + ", " + localHighScores[9].LoggedByPlayer);
        }
    }

    public bool HighScoreWasLoggedByPlayer(int i)
    { 
        // ObscuredString converts implicitly to a plain string for the comparison below.
        string thisScoreName = localHighScores[i].Name;
        // string.Equals does an exact, case-sensitive ordinal match, so "#pilot" does not match
        // "#PILOT" and counts as a player entry.
        if (       defaultName1.Equals(thisScoreName)
                || defaultName2.Equals(thisScoreName)
                || defaultName3.Equals(thisScoreName)
                || defaultName4.Equals(thisScoreName)
                || defaultName5.Equals(thisScoreName)
                || defaultName6.Equals(thisScoreName)
                || defaultName7.Equals(thisScoreName)
                || defaultName8.Equals(thisScoreName)
                || defaultName9.Equals(thisScoreName)
                || defaultName10.Equals(thisScoreName)
        )
        {
            return false;
        }
        return true;
    }
}
