/*
 * Generates a random player name from three lists of name parts. Initialise sets the static
 * instance and builds a name, redrawing it until its length is within limits and it doesn't
 * exactly match an entry of the blocked list; GameController and GameOver read the result through
 * GetName for dialogue and the high-score table.
 */
using UnityEngine;
using System.Collections.Generic;

public class NameManager : MonoBehaviour {

	public static NameManager instance;

    string playerName = string.Empty;

    [SerializeField] RandomNamePart namePartsA;
    [SerializeField] RandomNamePart namePartsB;
    [SerializeField] RandomNamePart namePartsC;

    [SerializeField] int minLength = 3;
    [SerializeField] int maxLength = 8;

    [SerializeField] float chanceOfNamePartA = 0.8f;
    [SerializeField] float chanceOfNamePartC = 0.8f;

    /// <summary>
    /// Only a whole-name, case-sensitive match is rejected; a name that merely contains one of
    /// these entries passes.
    /// </summary>
    private List<string> offensiveNames = new List<string>()
    {
        "CUNT", "MUNT", "FUCK", "FUK", "CLIT", "DICK", "NIG", "COON", "POOF", "QUEER", "SHIT", "COCK", "COK", "CRAP", "CUM", "FAG", "FECK", "JAP", "WOP", "KOK", "KOCK", "NOB", "KUM", "FACK", "TITZ", "PRICK", "CUCK", "CLUNT", "WEE", "POO", "MATT", "DOUCH", "HOBO", "SLUT", "SLUTZ", "KUNT", "PHOOF", "BOOBY", "THONG", "BRA", "WOG", "CRIP", "DILDO", "CACK", "PEEN", "THOT", "SLOOCH", "PEDO", "PEEDO", "PEADO", "ASS", "ZUT", "GUEULE", "PUTO", "VERGA", "CONO", "JODER", "COGER", "MIERDA", "PERRA", "ZORRA", "CULO", "CAZZO", "TETTE", "STRONZO", "CABRA", "MERDA", "REGO", "CHUPA", "KUSO", "BUSU", "JOT"
    };

	public void Initialise ()
	{
		instance = this;

        GenerateRandomName();
	}

    public void GenerateRandomName()
    {
        ConcatenateParts();
        ValidateNameIsAppropriateLength();
        ValidateNameIsClean();
    }

    /// <summary>
    /// Part B is always used; A is prefixed with chanceOfNamePartA, and C is appended whenever A
    /// was skipped, else with chanceOfNamePartC. With both at 0.8, 64% of names get A and C, 16% A
    /// only and 20% C only, so no name is B alone.
    /// </summary>
    void ConcatenateParts()
    {
        playerName = namePartsB.nameParts[Random.Range(0, namePartsB.nameParts.Length)];

        bool skippedA = false;

        if (RandomSuccess(chanceOfNamePartA))
        {
            playerName = namePartsA.nameParts[Random.Range(0, namePartsA.nameParts.Length)] + playerName;
        }
        else
        {
            skippedA = true;
        }

        if (skippedA || RandomSuccess(chanceOfNamePartC))
        {
            playerName += namePartsC.nameParts[Random.Range(0, namePartsC.nameParts.Length)];
        }
    }

    // Helper to get either true/false of probability
    bool RandomSuccess(float chance)
    {
        // The float overload of Random.Range includes both ends, so a chance of 1 always succeeds.
        if (Random.Range(0f, 1f) <= chance) return true;
        return false;
    }

    /// <summary>
    /// Redraws until the length lies within minLength to maxLength inclusive, e.g. 3 to 8; it keeps
    /// looping if no combination of parts fits.
    /// </summary>
    void ValidateNameIsAppropriateLength()
    {
        bool allClear = false;
        while (!allClear)
        {
            if (playerName.Length < minLength || playerName.Length > maxLength)
            {
                Debug.LogError(playerName + " is bad length: " + playerName.Length);
                ConcatenateParts();
            }
            else
            {
                allClear = true;
                break;
            }
        }
    }
    
    void ValidateNameIsClean()
    {
        bool allClear = false;
        while(!allClear)
        {
            if (offensiveNames.Contains(playerName))
            {
                Debug.LogError("<b>" + playerName + " is offensive.</b>");
                ConcatenateParts();
                // The length is checked again after each redraw, so when the loop ends the name is
                // both unblocked and of valid length.
                ValidateNameIsAppropriateLength();
            }
            else
            {
                allClear = true;
                break;
            }
        }
    }

    public string GetName()
    {
        return playerName;
    }
}
