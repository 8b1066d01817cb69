/*
 * Crash popup that lets the player continue by watching a rewarded video. Start picks the ad
 * source once: Heyzap if it has an ad, otherwise Unity Ads if ready, otherwise none.
 * WatchVideoToContinue sends the request to the chosen source. A fully watched video calls
 * RestartGame, which shows the vehicle buttons again, hides the crash image and the popup, clears
 * the camera's ending flag and turns physics back on for the camera target. A skipped or
 * incomplete video only changes the message. BackBtn instead asks the UIManager to end the game
 * and turns audio back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrashPopUP : MonoBehaviour {


    enum AdsType
    {
        heyzap, unityAds,nul
    }
    UIManager uiManager;
    public Text msg;
    VehicleCamera vehicleCamera;

    AdsType video_Via;

    // Use this for initialization
    void Start()
    {
        uiManager = FindObjectOfType<UIManager>();
        vehicleCamera = FindObjectOfType<VehicleCamera>();

        // Availability is checked only here, so an ad that becomes ready after Start is not
        // chosen.
        IsVideoAdsAvailable();
    }

    private void IsVideoAdsAvailable()
    {
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            video_Via = AdsType.heyzap;
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            Debug.Log("hasUnityAds_RewardedVideo");
            video_Via = AdsType.unityAds;
        }
        else
        {
            video_Via = CrashPopUP.AdsType.nul;
        }
    }


    /// <summary>
    /// When no source was available at Start, the call does nothing.
    /// </summary>
    public void WatchVideoToContinue()
    {
        if (video_Via == AdsType.heyzap)
        {
            IncentivizedHeyApp();
        }
        else if (video_Via == AdsType.unityAds)
        {
            showUnityAdRewarded();
        }
    }

    public void MsgChange(string val)
    {
        msg.text = val;
    }
    public void BackBtn()
    {
        uiManager = FindObjectOfType<UIManager>();
        uiManager.GameOver();
        gameObject.SetActive(false);


        AudioListener.volume = 1;
        AudioListener.pause = false;
    }

    public void RestartGame()
    {
        uiManager.vehiclesBtn.SetActive(true);
        gameObject.SetActive(false);
        uiManager.crashedImg.SetActive(false);
        vehicleCamera.isEndingPoint = false;
        // Setting isKinematic to false lets the camera's target move under physics again.
        vehicleCamera.target.GetComponent<Rigidbody>().isKinematic = false;
    }

    public void IncentivizedHeyApp()
    {
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Heyzap.HZIncentivizedAd.Show();

            // The listener is attached after Show, and it compares Heyzap's ad-state strings. Only
            // a complete result restarts the game.
            Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
            {
                if (adState.Equals("fetched_failed"))
                { // HZIncentivizedAd fetch or show failed

                }
                if (adState.Equals("incentivized_result_complete"))
                { // The user has watched the entire video and should be given a reward.
                    RestartGame();
                }
                if (adState.Equals("incentivized_result_incomplete"))
                { // The user did not watch the complete video and should not be given a reward.
                    MsgChange("Watch Full Video To Continue Level");
                }
            };
            Heyzap.HZIncentivizedAd.SetDisplayListener(listener);


        }
        // Fetch is called whether or not an ad was available.
        Heyzap.HZIncentivizedAd.Fetch();

    }

    public void showUnityAdRewarded()
    {
        UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", new UnityEngine.Advertisements.ShowOptions
        {
            resultCallback = result =>
            {
                // Compares the names of the ShowResult values. A finished video continues the
                // level, while a skipped or failed one shows the same prompt and gives no reward.
                if (result.ToString () == "Finished") { 	
                    RestartGame ();
                }
                if (result.ToString () == "Skipped") {	
                    MsgChange ("Watch Full Video To Continue Level");
                }
                if (result.ToString () == "Failed") {	
                    MsgChange ("Watch Full Video To Continue Level");
                }
            }
        });
    }
}
