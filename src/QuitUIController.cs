/*
 * In the quit dialog, Yes plays the click sound and quits the application; No plays it and unloads
 * unused assets.
 */
using System;
using UnityEngine;

public class QuitUIController : MonoBehaviour
{
	public AudioClip clickClip;

	private SoundController soundController;

	private void Start ()
	{
		this.soundController = UnityEngine.Object.FindObjectOfType<SoundController> ();
	}

	public void YesPressed ()
	{
		this.soundController.ButtonSoundPlay ();
		Application.Quit ();
	}

	public void NoPressed ()
	{
		this.soundController.ButtonSoundPlay ();
		Resources.UnloadUnusedAssets ();
	}
}
