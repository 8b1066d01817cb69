/*
 * Connects a persistent game object to ad, analytics, billing, notification, sharing and
 * game-service plugins, and turns their results into in-game rewards and popups. Awake keeps the
 * first instance alive across scene loads and destroys later copies. Start initializes each
 * service in turn and subscribes the interstitial and Chartboost callbacks. Rewarded-ad results
 * from Unity Ads and Heyzap share the _reward field, which decides what a completed video grants.
 * Purchases route through OnPurchaseFlowFinishedAction, which matches the product id to a grant.
 * Local notifications are scheduled on pause and cancelled on resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Heyzap;
using ChartboostSDK;
using UnityEngine.Advertisements;
using SA.Common.Pattern;
using SA.Analytics.Google;


/// <summary>
/// Other scripts reach this component through Instance and call its public Show, Purchase, Share
/// and UpdateAnalytics methods.
/// </summary>
public class IntegrationManager : MonoBehaviour
{
	#region Global_Variables
	/// <summary>
	/// Gates every result popup below; when false, PopUpObj and CanvasObj are never touched.
	/// </summary>
	public bool NeedPopup = false;
	/// <summary>
	/// Parent for spawned popups; the PopUpObj prefab must carry a PopUp component, because each
	/// popup path calls GetComponent&lt;PopUp&gt;() on the new instance.
	/// </summary>
	public GameObject CanvasObj;
	public GameObject PopUpObj;

	UIController ui;
	VehicleSelection VS;
	CrashPopUP CP;

	/// <summary>
	/// Chooses the branch taken by Share(); Native_Text is 0, so it is the default value of
	/// ShareType.
	/// </summary>
	public enum typeOfSharing {Native_Text = 0, Native_ScreenShot, Facebook_Text, Facebook_ScreenShot, Facebook_Texture, WhatsApp, Twitter_text, Twitter_ScreenShot};

	//---Google Admob variable

	[System.Serializable]
	public class myPlatform
	{
		/// <summary>
		/// PlatformType picks which group of GoogleMobileAdSettings fields StartAdmob writes; if
		/// two entries share a type, the later entry's ids overwrite the earlier ones.
		/// </summary>
		public enum typeOfPlatform {Google = 0, Windows, IOS} 
		public typeOfPlatform PlatformType;
		[Space(10)]
		[Tooltip("Please enter the Banner ads ID ~AldeVia")]
		public string AdmobBannerID = string.Empty;
		[Space(10)]
		[Tooltip("Please enter the Admob interstitial ads ID ~AldeVia")]
		public string AdmobInterstetialID = string.Empty;
		[Space(10)]
		[Tooltip("Please enter the Admob rewarded video ads ID ~AldeVia")]
		public string AdmobRewardedVideoID = string.Empty;

		/// <summary>
		/// The getters return the raw Inspector strings, so an empty id passes to the ad settings
		/// unchanged.
		/// </summary>
		public string getBannerID()
		{
			return AdmobBannerID;
		}
		public string getInterstitialID()
		{
			return AdmobInterstetialID;
		}
		public string getRewardedID()
		{
			return AdmobRewardedVideoID;
		}
	};//--Here you have to enter the platform specific Admob IDs

	/// <summary>
	/// One entry per platform, read in array order by StartAdmob.
	/// </summary>
	[Header("	***Google Ads Settings***")]
	public myPlatform[] Settings;
	/// <summary>
	/// Banner id returned by CreateAdBanner; ShowBanner treats 0 as no banner and skips the call.
	/// </summary>
	int banner;

	//----Using of Unity ads variable

	[Header("	***Unity Ads Settings***")]
	[Space(10)]
	public bool UnityTestAds = false;
	[Tooltip("Please enter the Unity ID according to your plateform ~AldeVia")]
	public string UnityAds_AndroidID = string.Empty;
	public string UnityAds_iOSID = string.Empty;
	/// <summary>
	/// Placement name used both for the rewarded readiness check and for showing the rewarded
	/// video.
	/// </summary>
	public string UnityAds_zoneID = string.Empty;

	//---Heyzapp Ads variable
	[Header("	***Heyzapp Ads Settings***")]
	[TextArea]
	[Space(10)]
	public string HeyzappID = string.Empty;

	//---In App purchases Variables
	[Header("	***In-App Purchases Settings***")]
	[Space(10)]
	public bool TestInAppPurchases = false;

	[System.Serializable]
	public class InAppsManager
	{
		public Consumable[] Consumable;
		public NonConsumable[] NonConsumable;
	}

	[System.Serializable]
	public class Consumable
	{
		public string BundleID;
		public int Cash;
		public int Coins;
	}

	[System.Serializable]
	public class NonConsumable
	{
		public string BundleID;
		public string PlayerPrefs;
	}

	[Header("	***Local Notifications Settings***")]
	[Tooltip("Please create the notification that you want to be in your game.Also it has settings fo rewards after this notification ~AldeVia")]
	[Space(10)]
	public NotificationManager[] notificationmanager;
	[System.Serializable]
	public class NotificationManager
	{
		/// <summary>
		/// Description and Seconds become the text and delay of the Android notification built from
		/// this entry.
		/// </summary>
		public enum rType {Cash = 0, Gold, Coins}
		public string Description;
		public int Seconds;
		public bool isRewarded;
		public rType TypeOfReward;
		public int ValueRewards;
	}

	//---Social Sharing Variables
	[TextArea]
	public string Description;
	public Texture2D ShareTexture;
	public typeOfSharing ShareType;

	[Header("	***Google Analytics Settings***")]
	[Tooltip("Please enter the Google Analytics Tracking ID ~AldeVia")]
	[Space(10)]
	public string AnalyticsID = string.Empty;


	[Header("	***Social Sharing Settings***")]
	[Space(10)]
	public bool CanShare = true;

	//----Google PlayServices

	[Tooltip("Is this game has serviice then check it ~AldeVia")]
	[Header("	***Google Play Services***")]
	[Space(10)]
	public bool hasServices = false;

	/// <summary>
	/// Cache filled lazily by the Instance getter; Awake does not assign it.
	/// </summary>
	protected static IntegrationManager _instance = null;

	//---Static Variable which is stop creating IntegrationManager object
	static bool ObjCreated;

	/// <summary>
	/// Returned by shouldDisplayRewardedVideo, so Chartboost is allowed to display a rewarded video
	/// only while this is true.
	/// </summary>
	bool showRewardedVideo = true;
	/// <summary>
	/// Newest-first record of Chartboost callback messages, capped at 20 entries by AddLog.
	/// </summary>
	List<string> delegateHistory = new List<string>();
	/// <summary>
	/// Set true by the interstitial loaded event and false by the load-fail event;
	/// SpecialStaticAdsCalling reads it to decide whether AdMob can be shown.
	/// </summary>
	public bool isAdAvailable = false;

	public static IntegrationManager Instance
	{
		get
		{
			// FindObjectOfType returns null when no active IntegrationManager exists, so the
			// lookup is retried on each call until one is found.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(IntegrationManager)) as IntegrationManager;
			}
			return _instance;
		}
	}

	#endregion

	#region AdmobFunction
	/// <summary>
	/// Copies each platform's ids into GoogleMobileAdSettings, then initializes the ad manager,
	/// starts and loads the first interstitial and creates the banner. The ids are written before
	/// Init runs.
	/// </summary>
	public void StartAdmob()
	{
		for(int d=0;d<Settings.Length;d++)
		{
			if(Settings[d].PlatformType == IntegrationManager.myPlatform.typeOfPlatform.Google)
			{
				GoogleMobileAdSettings.Instance.Android_BannersUnitId = Settings[d].getBannerID();
				GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId = Settings[d].getInterstitialID();
				GoogleMobileAdSettings.Instance.Android_RewardedVideoAdUnitId = Settings[d].getRewardedID();
			}
			else if(Settings[d].PlatformType == IntegrationManager.myPlatform.typeOfPlatform.IOS)
			{
				GoogleMobileAdSettings.Instance.IOS_BannersUnitId = Settings[d].getBannerID();
				GoogleMobileAdSettings.Instance.IOS_InterstisialsUnitId = Settings[d].getInterstitialID();
				GoogleMobileAdSettings.Instance.IOS_RewardedVideoAdUnitId = Settings[d].getRewardedID();
			}
			else if(Settings[d].PlatformType == IntegrationManager.myPlatform.typeOfPlatform.Windows)
			{
				GoogleMobileAdSettings.Instance.WP8_BannersUnitId = Settings[d].getBannerID();
				GoogleMobileAdSettings.Instance.WP8_InterstisialsUnitId = Settings[d].getInterstitialID();
				GoogleMobileAdSettings.Instance.WP8_RewardedVideoAdUnitId = Settings[d].getRewardedID();
			}
		}
		UM_AdManager.ResetActions();
		UM_AdManager.Init();
		UM_AdManager.StartInterstitialAd();
		UM_AdManager.LoadInterstitialAd();
		// The smart banner is anchored at the bottom center; its id is kept for ShowBanner and
		// HideBanner.
		banner = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
	}

	public void ShowBanner()
	{
		if(banner!=0)
		{
			UM_AdManager.ShowBanner(banner);
		}
	}

	public void HideBanner()
	{
		UM_AdManager.HideBanner(banner);
	}

	public void ShowAdmobInterstetials()
	{
		// Requests the next interstitial right after showing one, so a later call has an ad to
		// show.
		UM_AdManager.ShowInterstitialAd();
		UM_AdManager.LoadInterstitialAd();
	}

	public void ShowAdmobRewardedVideo()
	{
	}
	#endregion

	#region UnityAds

	/// <summary>
	/// Each of the three early returns logs its reason and leaves Unity Ads uninitialized.
	/// </summary>
	public void StartUnityAds()
	{
		 string gameId = null;

        gameId = UnityAds_AndroidID;
        

        // With an empty UnityAds_AndroidID, Initialize is never reached.
        if (string.IsNullOrEmpty(gameId))
        {
            Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
            return;
        }

        if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
            return;
        }

        // A second call after initialization only logs and returns.
        if (Advertisement.isInitialized) 
        {
            Debug.Log("Unity Ads is already initialized.");
            return;
        }

        Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, (UnityTestAds ? "enabled" : "disabled")));
        // The test flag is passed only when true; otherwise the one-argument Initialize overload
        // is used.
        if (UnityTestAds)
        {
			Advertisement.Initialize (gameId, UnityTestAds);
        }
        else
        {
			Advertisement.Initialize (gameId);
        }
	}
	
	/// <summary>
	/// Checks the default placement, while hasUnityAds_RewardedVideo checks UnityAds_zoneID.
	/// </summary>
	public bool hasUnityAds_SkippableVideo()
	{
		return (Advertisement.IsReady());
	}
	
	public bool hasUnityAds_RewardedVideo()
	{
		return (Advertisement.IsReady(UnityAds_zoneID));
	}
	
	public void ShowUnity_SkipableVideo()
	{
		// When no ad is ready the call shows nothing.
		if (Advertisement.IsReady()) 
		{
			Advertisement.Show();	
		}
	}
	
	#region Rewarded Function

	/// <summary>
	/// Stored by the two-argument rewarded call and read later by HandleShowResult and the Heyzap
	/// listener. They keep their last values, so the parameterless ShowUnityAds_RewardedVideo
	/// grants whatever reward type was stored by the last two-argument call.
	/// </summary>
	int _value=0;
	string _reward = "";

	/// <summary>
	/// The reward is stored only when the zone is ready; if it is not, nothing is stored or shown.
	/// </summary>
	public void ShowUnityAds_RewardedVideo(string typeOfReward, int valueOfReward)
	{
		if (Advertisement.IsReady(UnityAds_zoneID)) 
		{
			_value = valueOfReward;
			_reward = typeOfReward;

            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(UnityAds_zoneID, options);
		}
		
	}
	public void ShowUnityAds_RewardedVideo()
	{
		if (Advertisement.IsReady(UnityAds_zoneID)) 
		{
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(UnityAds_zoneID, options);
		}
		
	}

	/// <summary>
	/// Invoked by Unity Ads when the rewarded video ends. On Finished, _reward selects the grant:
	/// "Energy" adds 1 energy and resumes vehicle selection, "Continue" restarts through
	/// CrashPopUP, and "FreeCashVideo" passes 100 to Constants.SetTotalCash and refreshes the cash
	/// UI. Any other string grants nothing.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("Video completed. User rewarded credits.");
			if(_reward == "Energy")
			{
				// The energy grant applies only when an EnergySystem exists in the current scene.
				if(FindObjectOfType<EnergySystem>()!=null)
				{
					FindObjectOfType<EnergySystem>().UpdateEnergy(1);
					FindObjectOfType<VehicleSelection>().ResumeOnWatchVideo();
				}
			}
			else if(_reward == "Continue")
			{
				Debug.Log("Continue_RewardedVideo");
				FindObjectOfType<CrashPopUP>().RestartGame();
			}
			else if(_reward=="FreeCashVideo")
			{
				Constants.SetTotalCash(100);
				if(FindObjectOfType<UIController>()!=null)
				{
					FindObjectOfType<UIController>().UpdateTotalCashUI();
				}
			}
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			if(NeedPopup == true)
			{
				// Popup pattern used throughout: instantiate the prefab, rename it, parent it to
				// the canvas with worldPositionStays false so it keeps its local layout, then pass
				// title and message text to PopUp.
				GameObject gobj= (GameObject)Instantiate(PopUpObj);
				gobj.name = "MyPopup";
				gobj.transform.SetParent(CanvasObj.transform,false);
				gobj.GetComponent<PopUp>().InitPopUp("Video Skipped","You have skipped the video, try again (Unity) ","OK","ok");
			}
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			if(NeedPopup == true)
			{
				GameObject gobj= (GameObject)Instantiate(PopUpObj);
				gobj.name = "MyPopup";
				gobj.transform.SetParent(CanvasObj.transform,false);
				gobj.GetComponent<PopUp>().InitPopUp("Video Failed","Check you internet connection (Unity)","OK","ok");
			}
			break;
		}
	}
	
	#endregion
	
	#endregion

	#region HeyzApp_Function
	/// <summary>
	/// Heyzap starts only when an id is set; both ad types are fetched right after Start so they
	/// can become available.
	/// </summary>
	public void StartHeyzApp()
	{
		if (HeyzappID != String.Empty) 
		{
			Heyzap.HeyzapAds.Start(HeyzappID, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
			HeyzappFetch();
		}
	}

	public void HeyzappFetch()
	{
		// Fetch Heyzap Interstitials.
		Heyzap.HZInterstitialAd.Fetch ();
		// Fetch Heyzap Incentivized Ads.
		Heyzap.HZIncentivizedAd.Fetch ();
	}
	//Common Call
	public void ShowHeyzApp_SkipableVideo_Or_Interstitial()
	{
		// When no interstitial is ready this call shows nothing and only fetches one for a later
		// call.
		if (HZInterstitialAd.IsAvailable ()) 
		{
			HZInterstitialAd.Show ();
		} 
		else 
		{
			HZInterstitialAd.Fetch ();
		}
	}

	//Common Call
	public void ShowHeyzApp_RewardsVideo(string typeOfReward, int valueOfReward)
	{
		// The listener is registered only when an incentivized ad is available. It reads _reward
		// when the callback fires, not when it is registered.
		if (HZIncentivizedAd.IsAvailable()) 
		{
			HZIncentivizedAd.AdDisplayListener adListener = delegate(string adState, string adTag)
			{
				// Only the "incentivized_result_complete" state grants anything, using the same
				// three reward strings as HandleShowResult.
				if ( adState.Equals("incentivized_result_complete") )
				{
					if(_reward == "Energy")
					{
						if(FindObjectOfType<EnergySystem>()!=null)
						{
							FindObjectOfType<EnergySystem>().UpdateEnergy(1);
							FindObjectOfType<VehicleSelection>().ResumeOnWatchVideo();
						}
					}
					else if(_reward == "Continue")
					{
						FindObjectOfType<CrashPopUP>().RestartGame();
					}
					else if(_reward=="FreeCashVideo")
					{
						Constants.SetTotalCash(100);
						if(FindObjectOfType<UIController>()!=null)
						{
							FindObjectOfType<UIController>().UpdateTotalCashUI();
						}
					}
				}
			};
			HZIncentivizedAd.SetDisplayListener(adListener);
		} 
		// Fetch runs whether or not an ad was available.
		HZIncentivizedAd.Fetch();
	}
	
	public void ShowHeyzApp_RewardsVideo()
	{
		// This variant grants nothing and reports the outcome through popups: completed,
		// incomplete, or unavailable.
		if (HZIncentivizedAd.IsAvailable()) 
		{
			HZIncentivizedAd.AdDisplayListener adListener = delegate(string adState, string adTag)
			{
				if ( adState.Equals("incentivized_result_complete") )
				{
					// The user rewatch the ad.
					if(NeedPopup == true)
					{
						GameObject gobj1= (GameObject)Instantiate(PopUpObj);
						gobj1.name = "MyPopup";
						gobj1.transform.SetParent(CanvasObj.transform,false);
						gobj1.GetComponent<PopUp>().InitPopUp("Get your reward","You have completed the video, collect your reward of (Heyzap)","Collect","ok");
					}
				}
				
				// An incomplete view gets a message popup and no reward.
				if ( adState.Equals("incentivized_result_incomplete"))
				{
					// The user did not watch the ad to completion. They should not be rewarded.
					if(NeedPopup == true)
					{
						GameObject gobj1= (GameObject)Instantiate(PopUpObj);
						gobj1.name = "MyPopup";
						gobj1.transform.SetParent(CanvasObj.transform,false);
						gobj1.GetComponent<PopUp>().InitPopUp("Video incompleted","Check you internet connection (heyzapp)","OK","ok");
					}
				}
			};
			HZIncentivizedAd.SetDisplayListener(adListener);
		} 
		else 
		{
			// With no ad available, the unavailable popup appears at once and a fetch is still
			// issued below.
			if(NeedPopup == true)
			{
				GameObject gobj1= (GameObject)Instantiate(PopUpObj);
				gobj1.name = "MyPopup";
				gobj1.transform.SetParent(CanvasObj.transform,false);
				gobj1.GetComponent<PopUp>().InitPopUp("Video Unavailable","Check you internet connection (heyzapp)","OK","ok");
			}
		}
		
		HZIncentivizedAd.Fetch();
		
	}
	#endregion

	#region Analytics
	public void StartGoogleAnalytics()
	{
		// The tracking id is set before StartTracking, so tracking starts with the configured
		// property.
		Manager.SetTrackingId(AnalyticsID);
		Manager.StartTracking ();
	}

	public void UpdateAnalytics(string ScreenName)
	{
		Manager.Client.SendScreenHit(ScreenName);
	}

    public void UpdateAnalytics(string Cat, string Act, string Label)
    {
        // -1 is sent as the event value when the caller gives none.
        Manager.Client.SendEventHit(Cat, Act, Label, (-1), false);
    }

    public void UpdateAnalytics(string Cat, string Act, string Label, int value)
    {
        Manager.Client.SendEventHit(Cat, Act, Label, (value), false);
    }
	#endregion

	#region In-App Purchases
	/// <summary>
	/// Subscribed in Start; ignores the connection result.
	/// </summary>
	private void OnConnectFinished(UM_BillingConnectionResult result) {
	}

	/// <summary>
	/// Purchase_Consumable, Purchase_NonConsumable and TestPurchase each add this handler before
	/// buying, and it removes itself first, so every subscription handles exactly one result.
	/// </summary>
	private void OnPurchaseFlowFinishedAction (UM_PurchaseResult result) 
	{
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;

		if(result.isSuccess) 
		{

			if(NeedPopup == true)
			{
				string text = string.Empty;
				GameObject gobj1= (GameObject)Instantiate(PopUpObj);
				gobj1.name = "MyPopup";
				gobj1.transform.SetParent(CanvasObj.transform,false);
				// Matching on product id: gp_1, gp_2 and gp_3 pass 300, 800 and 1200 to
				// SetTotalCash and refresh the cash UI; energy_unlimited sets the unlimited flag
				// and Energy to 10; unlock_all sets Unlock_All to 1. An unmatched id leaves the
				// popup text empty.
				if (result.product.id == "gp_1") {
					Constants.SetTotalCash(300);
					if (FindObjectOfType<UIController> () != null) FindObjectOfType<UIController> ().UpdateTotalCashUI ();
					text = "Congratulation You have Successful purchased 300 Glods";
				} else if (result.product.id == "gp_2") {
					Constants.SetTotalCash (800);
					if (FindObjectOfType<UIController> () != null) FindObjectOfType<UIController> ().UpdateTotalCashUI ();
					text = "Congratulation You have Successful purchased 800 Glods";
				} else if (result.product.id == ("gp_3")) {
					Constants.SetTotalCash(1200);
					if (FindObjectOfType<UIController> () != null) FindObjectOfType<UIController> ().UpdateTotalCashUI ();
					text = "Congratulation You have Successful purchased 1200 Glods";
				} else if (result.product.id == ("energy_unlimited")) {
					PlayerPrefs.SetInt ("unlimited_energy_buy", 1);
					PlayerPrefs.SetFloat ("Energy", 10);
					text = "Congratulation You have Successful purchased this Item";
				} else if (result.product.id == ("unlock_all")) {
					text = "You have Successful purchased this Item";
					PlayerPrefs.SetInt ("Unlock_All",1);
				}
				gobj1.GetComponent<PopUp>().InitPopUp("Purchase success",text,"OK","ok");

			}
		} 
		else 
		{
			//Purchase Fail
			if(NeedPopup == true)
			{
				GameObject gobj1= (GameObject)Instantiate(PopUpObj);
				gobj1.name = "MyPopup";
				gobj1.transform.SetParent(CanvasObj.transform,false);
				string text = "You have Failed to Purchase this item";
				gobj1.GetComponent<PopUp>().InitPopUp("Purchase Failed",text,"OK","ok");
			}
		}
	}

	public void TestPurchase()
	{
		// Runs only while billing is connected; the result arrives through the same
		// OnPurchaseFinished handler.
		if(UM_InAppPurchaseManager.Client.IsConnected) 
		{
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			AndroidInAppPurchaseManager.Instance.Purchase ("android.test.Purchased");
		} 
	}
	
	/// <summary>
	/// Fallback chain: Heyzap interstitial, then a cached Chartboost interstitial, then the Unity
	/// skippable video, which itself shows only when ready.
	/// </summary>
	public void SpecialAdsCalling()
	{
		if (HZInterstitialAd.IsAvailable ()) 
		{
			HZInterstitialAd.Show ();
		} 
		else if (Chartboost.hasInterstitial (CBLocation.Default )) 
		{
			Chartboost.cacheInterstitial (CBLocation.Default );
			Chartboost.showInterstitial (CBLocation.Default );
		} 
		else 
		{
			Instance.ShowUnity_SkipableVideo ();
		}
	}

	/// <summary>
	/// Fallback chain: Heyzap interstitial, then AdMob when the last load succeeded, otherwise
	/// Chartboost is asked to cache and show at once.
	/// </summary>
	public void SpecialStaticAdsCalling()
	{
		if (HZInterstitialAd.IsAvailable ()) 
		{
			HZInterstitialAd.Show ();
		} 
		else if (isAdAvailable)
		{
			ShowAdmobInterstetials ();
		}
		else 
		{
			Chartboost.cacheInterstitial (CBLocation.Default);
			Chartboost.showInterstitial (CBLocation.Default );
		}
	}

	/// <summary>
	/// When billing is not connected, nothing happens. An already owned product only produces a
	/// popup; otherwise the handler is subscribed and the purchase starts.
	/// </summary>
	public void Purchase_NonConsumable(string InAppID)
	{
		if(UM_InAppPurchaseManager.Client.IsConnected)
		{
			if(UM_InAppPurchaseManager.Client.IsProductPurchased(InAppID)) 
			{
				if (NeedPopup == true) 
				{
					GameObject gobj1= (GameObject)Instantiate(PopUpObj);
					gobj1.name = "MyPopup";
					gobj1.transform.SetParent(CanvasObj.transform,false);
					string text = "You have already purchased this product: " + InAppID + " (Inapp)";
					gobj1.GetComponent<PopUp>().InitPopUp("Already purchased",text,"OK","ok");
				}
			} 
			else 
			{
				UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
				UM_InAppPurchaseManager.Client.Purchase(InAppID);
			}
		}
	}

	public string getLocalizePrice(string ProductID)
	{
		string price = string.Empty;
		// Reads the Android inventory directly for the product's localized price string.
		price = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails (ProductID).LocalizedPrice;
		return price;
	}
	/// <summary>
	/// Unlike Purchase_NonConsumable, there is no ownership check before buying.
	/// </summary>
	public void Purchase_Consumable(string InAppID)
	{
		if(UM_InAppPurchaseManager.Client.IsConnected) 
		{
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			UM_InAppPurchaseManager.Client.Purchase(InAppID);
		} 
	}

	#endregion

	#region Local_Notifications
	/// <summary>
	/// Builds one notification per notificationmanager entry, using the array index as its id, the
	/// product name as title, Description as text and Seconds as delay. With an empty array nothing
	/// is scheduled. The second loop sets the icon, sound and vibration before scheduling each one.
	/// </summary>
	void LocalNotifications()
	{
		AndroidNotificationBuilder[] mynotification = new AndroidNotificationBuilder[notificationmanager.Length];
		for(int k = 0;k<notificationmanager.Length;k++)
		{
			mynotification[k] = new AndroidNotificationBuilder(k,Application.productName,notificationmanager[k].Description,notificationmanager[k].Seconds);
		}
		for(int k = 0;k<notificationmanager.Length;k++)
		{
			mynotification[k].SetIconName("notification_icon_name"); //Please enter the icon name created in the Pulgin->Android->res->drawable Folder
			mynotification[k].SetSoundName("notification_sound_name"); //Please enter the sound name created in the Pulgin->Android-> res->raw Folder
			mynotification[k].SetVibration(true);  
			AndroidNotificationManager.Instance.ScheduleLocalNotification(mynotification[k]);
		}
	}
	void LoadLaunchNotification () 
	{
		// The handler is subscribed before the request, so the loaded id reaches
		// OnNotificationIdLoaded, which ignores it.
		AndroidNotificationManager.Instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		AndroidNotificationManager.Instance.LocadAppLaunchNotificationId();
	}

	/// <summary>
	/// Notifications are scheduled when the app pauses and all of them are cancelled on resume, so
	/// they fire only while the game is in the background. Each pause reschedules them with the
	/// same index ids.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			LocalNotifications();
		}
		else
		{
			AndroidNotificationManager.Instance.CancelAllLocalNotifications();
		}
	}
	void OnNotificationIdLoaded(int notificationid)
	{
	}
	
	#endregion

	#region Social_Sharing
	public void Share()
	{
		// When CanShare is false, Share does nothing; the direct Share_* methods below skip this
		// check.
		if(CanShare==true)
		{

			if(ShareType==typeOfSharing.Facebook_Text)
			{
				UM_ShareUtility.FacebookShare(Description);
			}
			else if(ShareType==typeOfSharing.Facebook_ScreenShot)
			{
				StartCoroutine(PostFBScreenshot());
			}
			else if(ShareType==typeOfSharing.Facebook_Texture)
			{
				UM_ShareUtility.FacebookShare(Description, ShareTexture);
			}
			else if(ShareType==typeOfSharing.Native_Text)
			{
				UM_ShareUtility.ShareMedia(Application.productName, Description);
			}
			else if(ShareType==typeOfSharing.Native_ScreenShot)
			{
				StartCoroutine(PostScreenshot());
			}
			else if(ShareType == typeOfSharing.Twitter_text)
			{

				UM_ShareUtility.TwitterShare(Description);
			}
			else if(ShareType == typeOfSharing.Twitter_ScreenShot)
			{
				StartCoroutine(PostTwitterScreenshot());
			}
			else if(ShareType == typeOfSharing.WhatsApp)
			{
				UM_ShareUtility.WhatsappShare(Description, ShareTexture);
			}
		}
	}

	public void Share_Facebook_Text()
	{
		UM_ShareUtility.FacebookShare(Description);
	}

	public void Share_Facebook_ScreenShot()
	{
		StartCoroutine(PostFBScreenshot());
	}

	public void Share_Facebook_Texture()
	{
		UM_ShareUtility.FacebookShare(Description, ShareTexture);
	}

	public void Share_Native_Text()
	{
		UM_ShareUtility.ShareMedia(Application.productName, Description);
	}

	public void Share_Native_ScreenShot()
	{
		StartCoroutine(PostScreenshot());
	}

	public void Share_Twitter_text()
	{
		UM_ShareUtility.TwitterShare(Description);
	}

	public void Share_Twitter_ScreenShot()
	{
		StartCoroutine(PostTwitterScreenshot());
	}

	public void Share_WhatsApp_Texture()
	{
		UM_ShareUtility.WhatsappShare(Description, ShareTexture);
	}

	IEnumerator PostScreenshot()
	{
		// Waiting for the end of the frame lets rendering finish before ReadPixels copies the
		// screen.
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		// Full-screen RGB24 capture without mipmaps; on a 1080x1920 screen this is 1080*1920*3 =
		// 6,220,800 bytes of pixels.
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		UM_ShareUtility.ShareMedia(Application.productName, Description, tex);
		// The texture is destroyed right after it is handed to the share call, so each capture
		// frees its memory.
		Destroy(tex);
	}

	IEnumerator PostTwitterScreenshot()
	{
		yield return new WaitForEndOfFrame();
	
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		UM_ShareUtility.TwitterShare(Description, tex);
		Destroy(tex);
	}

	IEnumerator PostFBScreenshot()
	{
		yield return new WaitForEndOfFrame();
	
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		UM_ShareUtility.FacebookShare(Description, tex);
		Destroy(tex);
	}

	#endregion

	#region Functions
	void Update () 
	{
	}

	/// <summary>
	/// ObjCreated is static, so it survives scene loads: the first instance is kept with
	/// DontDestroyOnLoad, and any copy loaded with a later scene destroys its own game object.
	/// </summary>
	void Awake()
	{
		if(!ObjCreated)
		{
			DontDestroyOnLoad(this.gameObject);
			ObjCreated = true;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Startup order: analytics, AdMob, Unity Ads and Heyzap, then the scene references are cached
	/// and billing connects. After that the Chartboost and interstitial callbacks are subscribed,
	/// and game services connect last.
	/// </summary>
	void Start()
	{
		Debug.Log("Integration Start");
		StartGoogleAnalytics();
		StartAdmob();
		StartUnityAds();
		StartHeyzApp();
		ui = FindObjectOfType<UIController> ();
		VS = FindObjectOfType <VehicleSelection>();
		CP = FindObjectOfType <CrashPopUP>();
		// Connect is called before OnServiceConnected is subscribed.
		UM_InAppPurchaseManager.Client.Connect ();
		UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;

		#region Chartboost_Parts

		#region Callback_Registration
		
		// Register to receive Chartboost callbacks programmatically.
		
		// One may alternatively add ChartboostSDK.ChartboostCallbackObject
		
		// to a game object that persists for the lifetime of the scene.
		
		// React to Chartboost initialisation notification.
		
		Chartboost.didInitialize += didInitialize;
		
		
		// React to Rewarded Video callbacks.
		
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		
		#endregion
		
		#endregion
		// Interstitial lifecycle: closing or failing to load triggers a new load, and
		// isAdAvailable changes only on the loaded and load-fail events.
		UM_AdManager.OnInterstitialClosed += InterstetialClosed; 
		UM_AdManager.OnInterstitialLoadFail += InterstitialsLoadfail;
		UM_AdManager.OnInterstitialLoaded += InterstitialsLoaded;
		// Game services connect only when hasServices is set and the service is not already
		// connected.
		if(hasServices && UM_GameServiceManager.Instance.ConnectionSate!= UM_ConnectionState.CONNECTED)
		{
			UM_GameServiceManager.Instance.Connect();
		}
	}

	void InterstetialClosed()
	{
		UM_AdManager.LoadInterstitialAd();
	}

	void InterstitialsLoadfail()
	{
		isAdAvailable = false;
		UM_AdManager.LoadInterstitialAd();
	}

	void InterstitialsLoaded()
	{
		isAdAvailable = true;
	}

	#region Chartboost_Callbacks
	/// <summary>
	/// The Chartboost callbacks only record their arguments through AddLog.
	/// </summary>
	void didInitialize( bool status )
	{
		AddLog(string.Format( "didInitialize: {0}", status ));
	}
	
	public void ShowChartBoost_Interstitial()
	{
		Chartboost.showInterstitial(CBLocation.Default);
	}
	public void ShowChartBoost_RewardedVideo()
	{
		Chartboost.showRewardedVideo (CBLocation.Default);
	}
	public void ShowMoreGames()
	{
		Chartboost.showMoreApps(CBLocation.Default);
	}
	
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		AddLog( string.Format("didFailToLoadRewardedVideo: {0} at location {1}",error,location));
	}
	
	void didDismissRewardedVideo(CBLocation location)
	{
		AddLog("didDismissRewardedVideo: "+ location);
	}

	void didCloseRewardedVideo(CBLocation location)
	{
		AddLog("didCloseRewardedVideo: "+ location);
	}

	void didClickRewardedVideo(CBLocation location)
	{
		AddLog("didClickRewardedVideo: "+ location);
	}

	void didCacheRewardedVideo(CBLocation location)
	{
		AddLog("didCacheRewardedVideo: "+ location);
	}


	/// <summary>
	/// The returned flag decides whether Chartboost proceeds to display the rewarded video.
	/// </summary>
	bool shouldDisplayRewardedVideo(CBLocation location)
	{
		AddLog("shouldDisplayRewardedVideo @"+ location+" : "+showRewardedVideo);
		return showRewardedVideo;
	}
	
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		AddLog( string.Format("didCompleteRewardedVideo: reward {0} at location {1}",reward,location));
	}
	
	
	void didDisplayRewardedVideo(CBLocation location)
	{
		AddLog("didDisplayRewardedVideo: "+ location);
	}

	/// <summary>
	/// New messages go to the front of delegateHistory. When the count exceeds 20, everything from
	/// index 20 on is removed; for example, 21 entries means RemoveRange(20, 1), which drops the
	/// oldest message.
	/// </summary>
	void AddLog(string text)
	{
		Debug.Log(text);
		delegateHistory.Insert(0, text + "\n");
		int historyCount = delegateHistory.Count;
		if(historyCount > 20)
		{
			delegateHistory.RemoveRange(20, (historyCount - 20));
			//The reason we do this is so that this list doesn't grow out of control
			//and fill up all of your device's memory.
		}
	}

	#endregion
#endregion	
}
