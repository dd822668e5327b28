/*
 * Keeps the running score and a multiplier. Initialise must run first to set the instance and to
 * find the ScoreCounter that AddScore updates with each new total.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    private ObscuredInt score = 0;

    private ObscuredFloat multiplier = 1f;

    private ObscuredFloat multiplierIncrease = 0.125f;

    private ScoreCounter scoreCounter;

    public void Initialise()
    {
        instance = this;

        this.scoreCounter = (ScoreCounter)FindObjectOfType(typeof(ScoreCounter));
    }

    public void AddScore(int value)
    {
        this.score = this.score + value;
        this.scoreCounter.ScoreAdded(this.score);
    }

    public void IncreaseMultiplier()
    {
        this.multiplier = this.multiplier + this.multiplierIncrease;
    }

    public ObscuredInt GetBaseScore()
    {
        return this.score;
    }

    public ObscuredFloat GetMultiplier()
    {
        return this.multiplier;
    }

    public ObscuredInt GetFinalScore()
    {
        // Rounded once, when read. For example, 1000 points after three increases (multiplier
        // 1.375) gives 1375.
        return Mathf.RoundToInt(this.score * this.multiplier);
    }
}
