/*
 * Confirmation or warning popup for buying a vehicle or a color. Each time it is enabled it
 * rebuilds its buttons and text from isPurchase, so callers set the flags before activating it.
 * Yes calls the vehicle or color purchase on VehicleSelection, chosen by PurchasingType, then
 * hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasingPopUp : MonoBehaviour 
{
    public bool isPurchase;
    /// <summary>
    /// true buys the active vehicle, false the active color.
    /// </summary>
    public bool PurchasingType;

    public Text msg;
    public Text title;
    public GameObject noBtn;
    public GameObject yesBtn;
    public GameObject backBtn;
    public GameObject storeBtn;

    public GameObject storePop;


    void OnEnable()
    {
        PopUpInit();
    }

    void PopUpInit()
    {
        if(isPurchase)
        {
            noBtn.SetActive(true);
            yesBtn.SetActive(true);
            backBtn.SetActive(false);
            storeBtn.SetActive(false);
            msg.text = "Are You Sure ?";
            title.text = "Confirmation";
        }

        else
        {
            noBtn.SetActive(false);
            yesBtn.SetActive(false);
            backBtn.SetActive(true);
            storeBtn.SetActive(true);
            msg.text = "Not Enough Gold To Buy This \n Go To Store";
            title.text = "Warning";
        }
    }

    public void NoBtnClicked()
    {
        BackBtnClicked();
    }

    public void YesBtnClicked()
    {
        if(PurchasingType)
        {
           FindObjectOfType<VehicleSelection>().PurchaseActiveVehicle();
        }

        else
        {
            FindObjectOfType<VehicleSelection>().PurchaseActiveColor();
        }
        
        BackBtnClicked();
    }

    public void BackBtnClicked()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the store popup while this one stays active.
    /// </summary>
    public void StoreBtnClicked()
    {
        storePop.SetActive(true);
    }

}
