/*
 * Reusable popup whose title, message and button label are set with InitPopUp. The main button
 * works in one of two modes, chosen by whether the back button is showing. With it showing, the
 * button clears the crash image and the camera's ending flag. Without it, the button opens the car
 * selection panel. Either way the popup destroys itself and sets time scale back to 1. The back
 * button asks the UIManager to show the game-over popup right away.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenericPopUp : MonoBehaviour {

    public Text title;
    public Text msg;
    public Text btnText;

    public GameObject backBtn;

    UIManager uiManager;
    VehicleCamera vehicleCamera;
    VehicleSelection vehicleSelection;
    SoundController soundController;

    // Use this for initialization
    void Start()
    {
        uiManager = FindObjectOfType<UIManager>();
        vehicleSelection = FindObjectOfType<VehicleSelection>();
        soundController = FindObjectOfType<SoundController>();
    }

    public void InitPopUp(string setTitle, string setMsg, string setBtnText)
    {
        title.text = setTitle;
        msg.text = setMsg;
        btnText.text = setBtnText;
    }

    public void ButtonCLicked()
    {
        if (soundController != null)
            soundController.ButtonSoundPlay();
        if (backBtn.activeInHierarchy)
        {
            uiManager = FindObjectOfType<UIManager>();
            vehicleCamera = FindObjectOfType<VehicleCamera>();

            uiManager.crashedImg.SetActive(false);
            vehicleCamera.isEndingPoint = false;
            Destroy(gameObject);
            // Destroy only takes effect at the end of the frame, so the lines after it still run.
            Time.timeScale = 1;
        }
        else if (!backBtn.activeInHierarchy)
        {
            Destroy(gameObject);
            Time.timeScale = 1;
            if (vehicleSelection != null)
            {
                vehicleSelection.carsPanel.SetActive(true);
            }

        }
    }

    

    public void BackButtonCLicked()
    {
        if (soundController != null)
            soundController.ButtonSoundPlay();
        uiManager = FindObjectOfType<UIManager>();
        if (uiManager != null)
        {
            // A delay of 0 asks for the game-over popup at once.
            uiManager.DelayPopUpShow("GameOver",0);
            print("game over ");
        }
        Destroy(gameObject);

        Time.timeScale = 1;
    }
}
