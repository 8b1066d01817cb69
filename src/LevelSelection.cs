/*
 * Runs the level select screen for the mode in UIController.SelectedMissionMode. It keeps two
 * kinds of PlayerPrefs keys: "MissionMode_<mode>" holds how many levels are unlocked, and
 * "MissionModeStars_<mode>_<level>" holds each level's stored star count. Start applies the
 * unlock-all flag, makes sure level 1 is unlocked, then redraws the ten level buttons and their
 * stars. UIController repeats the last two steps when a mode is picked. Clicking a level stores it
 * in UIController.SelectedLevel and shows that level's objective icons.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
	[Serializable]
	public class Stars
	{
		public string name;

		public GameObject[] totalStar;
	}

	public LevelSelection.Stars[] levelwiseStars;

	/// <summary>
	/// Ten level buttons; index 0 is level 1.
	/// </summary>
	public GameObject[] levelList;

	/// <summary>
	/// Indices 0 to 2 are cycled across unlocked buttons; index 3 gives the locked look.
	/// </summary>
	public Sprite[] LevelImgList;

	private int LocalCounter;

	public GameObject[] totalObjectivesList;

	public GameObject LevelUIPanel;

	private UIController uiController;

	private SoundController soundController;
	
	public GameObject playBtn;

	/// <summary>
	/// Objective icon counts for mode 1, indexed by level number minus one; modes 2 and 3 use the
	/// next two arrays.
	/// </summary>
	private int[] EasyModeNoOfTask = new int[]
	{
		4,
		4,
		4,
		4,
		4,
		4,
		4,
		4,
		4,
		4
	};

	private int[] MediumModeNoOfTask = new int[]
	{
		4,
		4,
		4,
		4,
		4,
		4,
		4,
		4,
		4,
		4
	};

	private int[] HardModeNoOfTask = new int[]
	{
		4,
		4,
		4,
		4,
		4,
		4,
		4,
		4,
		4,
		4
	};

	private void OnEnable ()
	{
		if (IntegrationManager.Instance != null) {
			IntegrationManager.Instance.UpdateAnalytics ("Level Selection Screen");
		}
	}

	private void Start ()
	{
		this.UnlockAll ();
		this.Initialize ();
		this.CheckToUpdateLevelsUnlock ();
		this.uiController = UnityEngine.Object.FindObjectOfType<UIController> ();
		this.soundController = UnityEngine.Object.FindObjectOfType<SoundController> ();
	}

	public void UnlockAll ()
	{
		if (PlayerPrefs.GetInt ("Unlock_All", 0) == 1) {
			// A count of 10 unlocks the whole mode.
			PlayerPrefs.SetInt ("MissionMode_" + UIController.SelectedMissionMode, 10);
		}
	}

	private void Initialize ()
	{
		string key = "MissionMode_" + UIController.SelectedMissionMode;
		// Without this the count reads as 0 and no level would be playable.
		if (!PlayerPrefs.HasKey (key)) {
			PlayerPrefs.SetInt (key, 1);
		}
	}

	public static int GetTotalUnlockLevels ()
	{
		// Returns 0 if the key was never set.
		int @int = PlayerPrefs.GetInt ("MissionMode_" + UIController.SelectedMissionMode);
		return @int;
	}

	public static void SetTotalUnlockLevels ()
	{
		// Progress only advances when the level just played is the highest unlocked and below 10.
		// For example, with 3 unlocked, finishing level 3 gives 4, while replaying level 2 changes
		// nothing.
		if (UIController.SelectedLevel < 10 && UIController.SelectedLevel == LevelSelection.GetTotalUnlockLevels ()) {
			int n = LevelSelection.GetTotalUnlockLevels ();
			n++;
			PlayerPrefs.SetInt ("MissionMode_" + UIController.SelectedMissionMode, n);
		}
	}

	public static int GetTotalStarsInEachLevel (int levelno)
	{
		int @int = PlayerPrefs.GetInt (string.Concat (new object[] {
			"MissionModeStars_",
			UIController.SelectedMissionMode,
			"_",
			levelno
		}), 0);
		return @int;
	}

	/// <summary>
	/// Stores newVal only if this run beat the stored count, capped at 3; e.g. stored 1, newVal 2
	/// gives 2.
	/// </summary>
	public static void SetTotalStarsInEachLevel (int newVal)
	{
		if (UIController.LevelStar > LevelSelection.GetTotalStarsInEachLevel (UIController.SelectedLevel)) {
			int num = newVal;
			if (num > 3) {
				num = 3;
			}
			PlayerPrefs.SetInt (string.Concat (new object[] {
				"MissionModeStars_",
				UIController.SelectedMissionMode,
				"_",
				UIController.SelectedLevel
			}), num);
		}
	}

	private void DisableAllStars ()
	{
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 3; j++) {
				this.levelwiseStars [i].totalStar [j].SetActive (false);
			}
		}
	}

	public void CheckToUpdateLevelsUnlock ()
	{
		// Called again here because UIController calls this method directly after changing the
		// mode, whose key may not exist yet.
		this.Initialize ();
		int num = 0;
		int num2 = 0;
		// Every button is locked first, so buttons unlocked under a previous mode don't stay
		// active.
		for (int i = 0; i < 10; i++) {
			this.levelList [i].GetComponent<Button> ().interactable = false;
			this.levelList [i].GetComponent<Image> ().sprite = this.LevelImgList [3];
		}
		num = LevelSelection.GetTotalUnlockLevels ();
		this.DisableAllStars ();
		this.LocalCounter = 0;
		// Unlocked buttons take sprites 0, 1, 2, 0, 1, and so on; four unlocked levels get sprites
		// 0, 1, 2, 0.
		for (int j = 0; j < num; j++) {
			this.levelList [j].GetComponent<Image> ().sprite = this.LevelImgList [this.LocalCounter];
			this.levelList [j].GetComponent<Button> ().interactable = true;
			this.levelList [j].GetComponent<Image> ().SetNativeSize ();
			if (this.LocalCounter == 2) {
				this.LocalCounter = 0;
			} else {
				this.LocalCounter++;
			}
			// Star keys use 1-based level numbers, while j is 0-based.
			num2 = j + 1;
			num2 = LevelSelection.GetTotalStarsInEachLevel (num2);
			for (int k = 0; k < num2; k++) {
				this.levelwiseStars [j].totalStar [k].SetActive (true);
			}
		}
	}

	public void LevelsClick (int val)
	{
		// val is the 1-based level number; the play button appears only once a level is picked.
		this.LevelObjectiveDescription (val);
		UIController.SelectedLevel = val;
		playBtn.SetActive (true);
		if (this.soundController != null) {
			this.soundController.ButtonSoundPlay ();
		}
	}
	
	public void PlayBtnClicked()
	{
		if (this.soundController != null) {
			this.soundController.ButtonSoundPlay ();
		}
		if (IntegrationManager.Instance != null) {
			IntegrationManager.Instance.HideBanner();
		}
	}

	public void BackBtnClicked ()
	{
		// The objective icons are hidden 0.1 s later.
		base.StartCoroutine (this.WaitForDelay (0));
		// Puts the panel back at x 440, keeping its y.
		this.LevelUIPanel.transform.localPosition = new Vector2 (440f, this.LevelUIPanel.transform.localPosition.y);
		// 2 plays the mode tweens forward, undoing the reverse play from PressedMissionMode.
		this.uiController.PlayTweenAnim (2);
		playBtn.SetActive(false);
		if (this.soundController != null) {
			this.soundController.ButtonSoundPlay ();
		}
	}

	private IEnumerator WaitForDelay (int val)
	{
		yield return new WaitForSeconds (0.1f);
		int num = val;
		if (num != 0) {
		} else {
			for (int i = 0; i < this.totalObjectivesList.Length; i++) {
				this.totalObjectivesList [i].SetActive (false);
			}
		}
		yield break;
	}

	private void LevelObjectiveDescription (int val)
	{
		int num = 0;
		// A mode outside 1 to 3 leaves num at 0, so no icons show.
		if (UIController.SelectedMissionMode == 1) {
			num = this.EasyModeNoOfTask [val - 1];
		} else if (UIController.SelectedMissionMode == 2) {
			num = this.MediumModeNoOfTask [val - 1];
		} else if (UIController.SelectedMissionMode == 3) {
			num = this.HardModeNoOfTask [val - 1];
		}
		// Hides all icons first, so a previous level's extra icons don't stay visible.
		for (int i = 0; i < this.totalObjectivesList.Length; i++) {
			this.totalObjectivesList [i].SetActive (false);
		}
		for (int j = 0; j < num; j++) {
			this.totalObjectivesList [j].SetActive (true);
		}
	}
}
