/*
 * Shows a loading screen that adds 0.01 to the progress bar each frame, so it fills in about a
 * hundred frames whatever the frame rate. When full, the bar is swapped for a continue button.
 * Continue plays the button sound, calls the ad hooks and loads the GamePlay scene 0.1 s later.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
	public Image ProgressBarSlider;

	public GameObject ProgressBarPanel;

	private bool isProgBarStart;

	public GameObject continueBtn;

	private SoundController soundController;

	public Text levelNo;

	private void OnEnable ()
	{
		// Filling restarts whenever the object is re-enabled, but fillAmount itself isn't reset.
		this.isProgBarStart = true;
	}

	private void Start ()
	{
		this.soundController = UnityEngine.Object.FindObjectOfType<SoundController>();
		this.LevelNoHeadingUpdateUI ();
	}	

	private void Update ()
	{
		if (this.ProgressBarSlider.fillAmount <= 1f && this.isProgBarStart) {
			this.ProgressBarSlider.fillAmount += 0.01f;
			if (this.ProgressBarSlider.fillAmount >= 1f) {
				this.isProgBarStart = false;
				this.continueBtn.SetActive (true);
				this.ProgressBarPanel.SetActive (false);
			}
		}
	}

	private void LevelNoHeadingUpdateUI ()
	{
		// The heading shows the level picked on the select screen.
		this.levelNo.text = "level # " + UIController.SelectedLevel;
	}

	public void ContinueBtnClicked ()
	{
		base.StartCoroutine (this.WaitForDelay (1));
		if (this.soundController != null) {
			this.soundController.ButtonSoundPlay ();
		}
		if (IntegrationManager.Instance != null) {
			IntegrationManager.Instance.ShowHeyzApp_SkipableVideo_Or_Interstitial ();
			IntegrationManager.Instance.HideBanner();
		}
	}

	private IEnumerator WaitForDelay (int val)
	{
		yield return new WaitForSeconds (0.1f);
		int num = val;
		// Only a value of 1 loads the scene.
		if (num != 1) {
		} else {
			SceneManager.LoadScene ("GamePlay");
		}
		yield break;
	}
}
