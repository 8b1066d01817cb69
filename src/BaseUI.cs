/*
 * Shared button handlers for the pause and end-of-level screens. OnEnable sends an analytics event
 * with the current mission mode and level, and Start caches the scene's SoundController and
 * UIManager. Replay, Home and Resume each play a button sound (when a SoundController was found),
 * then set time scale and audio back to normal. Replay reloads the current scene and Home loads
 * "MainMenu", and both then call the ad hook. Resume instead turns the main camera back on and
 * hides this panel. Subclasses that declare their own Start call base.Start so these references
 * are filled.
 */
using UnityEngine;

public class BaseUI : MonoBehaviour
{
	private SoundController soundController;

    private UIManager uiManager;

    private void OnEnable()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.UpdateAnalytics("Pause Screen : Mission Mode : " + UIController.SelectedMissionMode + "Selected Level : " + UIController.SelectedLevel);
        }
    }

    protected virtual void Start()
    {
        soundController = FindObjectOfType<SoundController>();
        uiManager = FindObjectOfType<UIManager>();
    }
    public void Replay()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

        // Time.timeScale is global and survives a scene load, so it must be reset here or the
        // reloaded scene would stay paused.
        Time.timeScale = 1f;
        AudioListener.volume = 1;
        AudioListener.pause = false;
        Application.LoadLevel(Application.loadedLevel);
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.SpecialStaticAdsCalling();
        }
    }

    public void Home()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

        Time.timeScale = 1f;
        AudioListener.volume = 1;
        AudioListener.pause = false;
        Application.LoadLevel("MainMenu");
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.SpecialStaticAdsCalling();
        }
    }

    public void Resume()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

        AudioListener.volume = 1;
        AudioListener.pause = false;
        // Uses the reference cached in Start, so Resume depends on Start having already run on
        // this object.
        uiManager.MainCamStatus(true);
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }

    public void VehicleSettingsClicked()
    {
        // Looks the UIManager up again instead of using the reference cached in Start.
        uiManager = FindObjectOfType<UIManager>();
        uiManager.controlSettings.SetActive(true);
    }


    public void StoreBtnClicked()
    {
        uiManager = FindObjectOfType<UIManager> ();
        uiManager.storeUI.SetActive (true);
    }
}
