/*
 * Decides when an interstitial ad may be shown and avoids duplicate banner requests, passing the
 * actual ad work to RequestAds.instance. Each interstitial cycle needs both a random number of
 * finished games and a random amount of elapsed time. IncrementGamesPlayed checks both after every
 * game, and ShowInterstitial starts a new cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdLogic : MonoBehaviour
{
    public static AdLogic instance;

    /// <summary>
    /// Random.Range with ints excludes the maximum, so gamesRequired is 3, 4 or 5 with these
    /// defaults.
    /// </summary>
    [SerializeField] private ObscuredInt gamesRequiredMin = 3;
    [SerializeField] private ObscuredInt gamesRequiredMax = 6;
    ObscuredInt gamesRequired;
    ObscuredInt gamesPlayedSinceLastInterstitial;

    [SerializeField] private ObscuredFloat secondsRequiredMin = 45f;
    [SerializeField] private ObscuredFloat secondsRequiredMax = 90f;
    ObscuredFloat timeWhenNextInterstitialAllowed;
    
    private ObscuredBool displayingBanner = false;
    private ObscuredBool allowInterstitial = false;
    
    public void StartManually()
    {
        instance = this;
        SetNextInterstitialRequirements();
    }

    private void SetNextInterstitialRequirements()
    {
        gamesPlayedSinceLastInterstitial = 0;
        // Measured against Time.time: with the defaults, the next interstitial is allowed 45 to 90
        // seconds after this call.
        timeWhenNextInterstitialAllowed = Time.time + Random.Range(secondsRequiredMin, secondsRequiredMax);
        gamesRequired = Random.Range(gamesRequiredMin, gamesRequiredMax);
    }

    public bool InterstitialAllowed()
    {
        return allowInterstitial;
    }

    public void IncrementGamesPlayed()
    {
        // Example: with gamesRequired 4 and the time window already passed, the fourth game
        // requests an ad. If the time has not passed yet, allowInterstitial stays false and later
        // games try again.
        gamesPlayedSinceLastInterstitial = gamesPlayedSinceLastInterstitial + 1;

        //Request an ad only if enough games have been played since last time, and if enough time has passed since the last ad was shown.

        if (gamesPlayedSinceLastInterstitial >= gamesRequired && Time.time >= timeWhenNextInterstitialAllowed)
        {
            RequestInterstitial();
        }
        else
        {
            allowInterstitial = false;
        }
    }

    private void RequestInterstitial()
    {
        // Set before the request, so InterstitialAllowed reports true until the next game is
        // counted.
        allowInterstitial = true;
        RequestAds.instance.RequestInterstitial();
    }

    public void ShowInterstitial()
    {
        RequestAds.instance.ShowInterstitial();
        // Resets the game count and draws fresh thresholds, so the next cycle is measured from
        // this moment.
        SetNextInterstitialRequirements();
    }

    private void CleanupInterstitial()
    {
        RequestAds.instance.CleanupInterstitial();
    }

    public void ShowBanner()
    {
        // A second ShowBanner while a banner is displayed sends no new request.
        if (displayingBanner)
            return;

        displayingBanner = true;
        StopAllCoroutines();
        RequestAds.instance.RequestBanner();
    }

    public void HideBanner(float delay)
    {
        if (!displayingBanner)
            return;

        // Cleared at once, so a repeated HideBanner is ignored even while a delayed hide is
        // pending.
        displayingBanner = false;

        if (delay > 0f)
        {
            StartCoroutine(HideBannerAfterDelay(delay));
        }
        else
        {
            HideBannerNow();
        }
    }

    IEnumerator HideBannerAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        HideBannerNow();
    }

    private void HideBannerNow()
    {
        displayingBanner = false;
        RequestAds.instance.HideBanner();
        RequestAds.instance.CleanupBanner();
    }
}
