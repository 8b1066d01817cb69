/*
 * Main menu controller whose static fields carry the chosen mission mode, level and star result to
 * LevelSelection, Loading and UIManager across scene loads. Start resets the session counters,
 * fills the cash and score labels, starts menu music and the banner, caches Chartboost ads and
 * asks for the unlock-all price after 5 s. Buttons open the store and free-cash popups, start
 * purchases or switch the mission-mode tweens.
 */
using System;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	public Text totalCash;

	public Text totalScore;

	public TweenPosition[] missionModeAnim;

	private LevelSelection levelSelection;

	private SoundController soundController;

	/// <summary>
	/// Values 1 to 3 select LevelSelection's Easy, Medium and Hard task arrays and its PlayerPrefs
	/// keys.
	/// </summary>
	public static int SelectedMissionMode = 1;

	public static int SelectedLevel = 1;

	/// <summary>
	/// UIManager resets this to 1 at the start of each game.
	/// </summary>
	public static int LevelStar = 1;

	public static int SO_CounterLevelComplete;

	public static int SO_CounterGameOver;

	public GameObject storeUI;

	public GameObject freeCash;

	public GameObject moreGames;

	public Text unlockAll_txt;

	/// <summary>
	/// Holds the open popup so a second click doesn't spawn another. A destroyed Unity object
	/// compares equal to null, so the buttons work again once the popup is destroyed.
	/// </summary>
	private GameObject PopUpObj;

	public string SKU = string.Empty;

	private void OnEnable ()
	{
		if (IntegrationManager.Instance != null) {
			IntegrationManager.Instance.UpdateAnalytics ("MainMenu Screen");
		}
	}

	private void Start ()
	{
		PlayerPrefs.SetInt ("VideoPlayCounter", 0);
		UIController.SO_CounterLevelComplete = 0;
		UIController.SO_CounterGameOver = 0;
		this.UpdateTotalCashUI ();
		this.levelSelection = UnityEngine.Object.FindObjectOfType<LevelSelection> ();
		this.soundController = UnityEngine.Object.FindObjectOfType<SoundController> ();
		if (this.soundController != null) {
			this.soundController.MenuMusicPlay ();
		}
		this.TotalScoreUIUpdate ();
		PlayerPrefs.SetInt ("isPlayerDieOnce", 0);
		IntegrationManager.Instance.ShowBanner ();
        Chartboost.setAutoCacheAds(true);
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default); 
		Invoke ("SetServerValues",5);
	}

	public void UnlockAll( string val )
	{
		IntegrationManager.Instance.Purchase_NonConsumable (val);
	}

	void SetServerValues()
	{
		print ("server values");
		string val;

		val = IntegrationManager.Instance.getLocalizePrice (SKU);

		// An empty or missing price falls back, as in Store.
		if (!string.IsNullOrEmpty (val)) 
		{
			unlockAll_txt.text = val;
		}
		else
		{
			// Fallback label when no price comes back.
			unlockAll_txt.text = "9.99$";
		}
	}

	void HideBanner_LateShow()
	{
		IntegrationManager.Instance.HideBanner ();
	}

	private void OnApplicationQuit ()
	{
		// Saves the quit time as a DateTime.ToBinary value in string form; reading it back needs
		// long.Parse and DateTime.FromBinary.
		PlayerPrefs.SetString ("NowDate", DateTime.Now.ToBinary ().ToString ());
	}

	public void CurrencyPack(string val)
	{
		IntegrationManager.Instance.Purchase_Consumable (val);
	}	

	public void TotalScoreUIUpdate ()
	{
		this.totalScore.text = Constants.GetTotalScore().ToString ();
	}

	public void PressedMissionMode (int val)
	{
		// Set before the calls below, which read this static to pick the PlayerPrefs keys.
		UIController.SelectedMissionMode = val;
		// 1 plays the mode tweens in reverse; LevelSelection.BackBtnClicked passes 2 to play them
		// forward again.
		this.PlayTweenAnim (1);
		this.levelSelection.UnlockAll ();
		this.levelSelection.CheckToUpdateLevelsUnlock ();
		if (this.soundController != null) {
			this.soundController.ButtonSoundPlay ();
		}
		this.HideBanner_LateShow ();
		print ("SelectedMissionMode " + SelectedMissionMode);
	}

	public void ExitBtnClicked ()
	{
		this.soundController.ButtonSoundPlay ();
		if (IntegrationManager.Instance != null) {
			IntegrationManager.Instance.SpecialAdsCalling ();
		}
	}

	public void SettingBtnClicked ()
	{
		this.soundController.ButtonSoundPlay ();
	}

	public void DailyBonusBtnClicked ()
	{
		this.soundController.ButtonSoundPlay ();
	}

	public void MoreGameBtnClicked ()
	{
		this.moreGames.SetActive (true);
	}

	public void FreeCashBtnClicked ()
	{
		this.soundController.ButtonSoundPlay ();
		if (this.PopUpObj == null) {
			this.PopUpShow (this.freeCash);
		}
	}

	public void FreeCashVideoClicked ()
	{
		this.soundController.ButtonSoundPlay ();
		// Passes the reward name and an amount of 100 to the rewarded video call.
		IntegrationManager.Instance.ShowUnityAds_RewardedVideo ("FreeCashVideo", 100);
	}

	public void StoreBtnClicked ()
	{
		this.soundController.ButtonSoundPlay ();
		if (this.PopUpObj == null) {
			this.PopUpShow (this.storeUI);
		}
		Chartboost.showInterstitial (CBLocation.Default);
	}

	private void PopUpShow (GameObject freeCash)
	{
		// Instantiates a copy of the prefab under this object, keeping its local layout.
		this.PopUpObj = UnityEngine.Object.Instantiate<GameObject> (freeCash);
		this.PopUpObj.gameObject.transform.SetParent (base.gameObject.transform, false);
	}

	public void PlayTweenAnim (int animMode)
	{
		for (int i = 0; i < this.missionModeAnim.Length; i++) {
			// Any value other than 1 plays forward.
			if (animMode == 1) {
				this.missionModeAnim [i].PlayReverse ();
			} else {
				this.missionModeAnim [i].PlayForward ();
			}
		}
	}

	public void UpdateTotalCashUI ()
	{
		this.totalCash.text = Constants.GetTotalCash().ToString ();
	}

	public void Rateus ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
	}
}
