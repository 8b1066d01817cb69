/*
 * Keeps the music, sound and vehicle-control widgets in step with the values stored through
 * Constants. For music and sound, 0 means on and 1 means off, as the click handlers write them. A
 * missing key is created as 0, so a first run shows both on. Toggling music also stops or starts
 * the menu music. Vehicle control is stored as "tilt" or "buttons".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OptionsUIController : MonoBehaviour
{
	public Sprite btnOn_Img;

	public Sprite btnOff_Img;

	public Image music_Img;

	public Image sound_Img;

	private SoundController soundController;

	public Sprite checkboxOn;

	public Sprite checkboxOff;

	public Image tilt_Img;

	public Image button_Img;

	private void Start ()
	{
		this.setBtns ();
		this.soundController = UnityEngine.Object.FindObjectOfType<SoundController> ();
		this.VehicleControlsUpdateUI ();
	}

	private void setBtns ()
	{
		// Checking HasKey first lets a missing key be written with its default before the
		// Constants getters read it.
		if (!PlayerPrefs.HasKey ("music")) {
			PlayerPrefs.SetInt ("music", 0);
			this.music_Img.sprite = this.btnOn_Img;
		} else if (!Constants.isMusicOn ()) {
			this.music_Img.sprite = this.btnOff_Img;
		} else {
			this.music_Img.sprite = this.btnOn_Img;
		}
		if (!PlayerPrefs.HasKey ("sound")) {
			PlayerPrefs.SetInt ("sound", 0);
			this.sound_Img.sprite = this.btnOn_Img;
		} else if (!Constants.isSoundOn ()) {
			this.sound_Img.sprite = this.btnOff_Img;
		} else {
			this.sound_Img.sprite = this.btnOn_Img;
		}
	}

	public void MusicClicked ()
	{
		if (Constants.isMusicOn ()) {
			this.music_Img.sprite = this.btnOff_Img;
			Constants.setMusic (1);
			this.soundController.StopMusicCheck ();
		} else {
			this.music_Img.sprite = this.btnOn_Img;
			Constants.setMusic (0);
			this.soundController.MenuMusicPlay ();
		}
		this.soundController.ButtonSoundPlay ();
	}

	public void SoundClicked ()
	{
		if (Constants.isSoundOn ()) {
			this.sound_Img.sprite = this.btnOff_Img;
			Constants.setSound (1);
		} else {
			this.sound_Img.sprite = this.btnOn_Img;
			Constants.setSound (0);
		}
		this.soundController.ButtonSoundPlay ();
	}

	public void BackPressed ()
	{
		this.soundController.ButtonSoundPlay ();
		// Frees assets no longer referenced once the panel is left.
		Resources.UnloadUnusedAssets ();
	}

	private void VehicleControlsUpdateUI ()
	{
		// Any stored value other than "tilt" shows the buttons checkbox.
		if (Constants.GetVehicleControl () == "tilt") {
			this.tilt_Img.sprite = this.checkboxOn;
			this.button_Img.sprite = this.checkboxOff;
		} else {
			this.tilt_Img.sprite = this.checkboxOff;
			this.button_Img.sprite = this.checkboxOn;
		}
	}

	public void CheckBoxClicked (string val)
	{
		if (val == "tilt") {
			this.tilt_Img.sprite = this.checkboxOn;
			this.button_Img.sprite = this.checkboxOff;
			Constants.SetVehicleControl ("tilt");
		} else {
			this.tilt_Img.sprite = this.checkboxOff;
			this.button_Img.sprite = this.checkboxOn;
			Constants.SetVehicleControl ("buttons");
		}
		this.soundController.ButtonSoundPlay ();
	}
}
