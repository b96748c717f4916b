/*
 * Loads one rewarded video through the Google Mobile Ads SDK, tracks whether one is ready, and
 * when a view earns its reward sets static flags on bombmesh and newmanager so that an ended round
 * carries on. Start initializes the SDK, attaches seven handlers to the app-wide
 * RewardBasedVideoAd and requests the first ad, and OnDestroy detaches the same seven. Showads
 * plays the ad only once it has loaded, and the reward callback then runs adwatched. All state
 * shared with other scripts goes through public static fields.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;


public class Admanager : MonoBehaviour
{
    public static bool AdisWatched;
    /// <summary>
    /// Set in Start from the SDK's single shared instance; every handler, Showads and OnDestroy
    /// assume Start has already run.
    /// </summary>
    private RewardBasedVideoAd rewardedAd;

    /// <summary>
    /// Becomes true in the loaded callback and is cleared only in adwatched, once the ad has been
    /// used.
    /// </summary>
    public static bool adloaded;
    public void Start()
    {

        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
        this.rewardedAd = RewardBasedVideoAd.Instance;
        
        
        // Handlers are attached before the first LoadAd call below, so the loaded or failed event
        // from that request has somewhere to go.
        rewardedAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardedAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardedAd.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardedAd.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardedAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardedAd.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardedAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        this.RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        adloaded = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // A failed load is requested again at once, with no delay, and adloaded keeps its old
        // value.
        RequestRewardBasedVideo();
        RequestRewardBasedVideo();
        
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
            MonoBehaviour.print(
            "HandleRewardBasedVideoClosed event received");
          
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        
        string type = args.Type;
        double amount = args.Amount;

        // The reward is granted whatever its type or amount.
        adwatched();
        
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        // Leaving the app through the ad reloads the scene at build index 1.
        loadscene();
    }



    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        AdRequest request = new AdRequest.Builder().Build();
        rewardedAd.LoadAd(request, adUnitId);
        
    }

    public void Showads()
    {
        // When no ad is ready nothing is shown, but the log line below still prints.
        if(rewardedAd.IsLoaded())
        {
            this.rewardedAd.Show();
            // Set as soon as Show is called, before any reward event arrives.
            bombmesh.adswatch = true;
        }
        Debug.Log("showads");
    }

    void Update()
    {
        
    }

    // The video ad is one object for the whole app, so a reloaded scene's manager must not find
    // this one's handlers still on it.
    void OnDestroy()
    {
        rewardedAd.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardedAd.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardedAd.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardedAd.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardedAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardedAd.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardedAd.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    /// <summary>
    /// Resumes the round: gameended is cleared and count and isGameplaying are set, so newmanager
    /// goes back to spawning and scoring, and adloaded drops because the ad has been used.
    /// </summary>
    void adwatched()
    {
        
        AdisWatched = true;
        adloaded = false;
        newmanager.count = true;
        bombmesh.adswatch = true;
        bombmesh.gameended = false;
        newmanager.isGameplaying = true;
        
    }

    void loadscene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
