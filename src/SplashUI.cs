/*
 * Splash screen that starts menu music when a SoundController exists, keeps the device from
 * sleeping, and loads MainMenu once on SceneChange.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashUI : MonoBehaviour
{
    SoundController soundController;

    public GameObject[] hideObj;

    public Text Loading_txt;

    bool isSceneClicked = false;

    void Start()
    {
        
        if(FindObjectOfType<SoundController>() != null)
        {
            soundController = FindObjectOfType<SoundController>();
            soundController.MenuMusicPlay();
        }

        isSceneClicked                = false;
        Screen.sleepTimeout           = SleepTimeout.NeverSleep;
    }

    public void SceneChange()
    {
        // The flag makes repeated clicks load MainMenu only once. LoadScene finishes on a later
        // frame, so the hidden objects and loading text still take effect.
        if(!isSceneClicked)
        {
            SceneManager.LoadScene("MainMenu");
            HideObjects();
            Loading_txt.text = "Loading...";
            isSceneClicked = true;
        }
    }

    void HideObjects()
    {
        for(int i=0; i < hideObj.Length; i++)
        {
            hideObj[i].SetActive(false);
        }
    }
}
