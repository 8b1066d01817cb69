/*
 * Keeps the chosen vehicle and colour in PlayerPrefs and shows them on the car panel. A click
 * first previews the item. An owned item is saved as the selection, and an unowned one opens the
 * purchase popup. PurchaseActiveVehicle and PurchaseActiveColor then charge for and record
 * whichever item is being previewed, so activeVehicle and activeColor must still hold the clicked
 * index when they run. Play spends one energy unless unlimited energy was bought, then swaps the
 * car panel for the loading panel.
 */
using UnityEngine;

/// <summary>
/// Car panel: chooses the vehicle and colour, sells locked ones for gold, and spends energy to play.
/// </summary>
public class VehicleSelection : MonoBehaviour
{
    public GameObject carsPanel;
    public GameObject loadingPanel;

    public GameObject[] vehicles;
    public int[] vehiclePrices;
    public MeshRenderer[] vehicleBodies;

    public Material[] colors;
    public int[] colorPrices;

    public PurchasingPopUp purchasingPopUp;
    public GameObject genericPopUp;
    public EnergySystem energySystem;

    int activeVehicle;
    int activeColor;

    SoundController soundController;

    void Start()
    {
        soundController = FindObjectOfType<SoundController>();
        activeVehicle = PlayerPrefs.GetInt("SelectedVehicle", 0);
        activeColor = PlayerPrefs.GetInt("SelectedVehicleColor", 0);
        ShowActiveVehicle();
    }

    void ShowActiveVehicle()
    {
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(i == activeVehicle);
        }
        // Only the active vehicle's body is recoloured, so vehicles and vehicleBodies must share
        // indexes. An index saved in PlayerPrefs that lies outside either array throws here.
        vehicleBodies[activeVehicle].material = colors[activeColor];
    }

    /// <summary>
    /// Free items and bought ones ("Vehicle_" or "VehicleColor_" + index set to 1) are owned.
    /// </summary>
    bool IsOwned(string key, int index, int[] prices)
    {
        // A price of 0 counts as owned with no saved flag, so a colour priced 0 is usable on first
        // run.
        return prices[index] == 0 || PlayerPrefs.GetInt(key + index, 0) == 1;
    }

    public void VehicleClicked(int index)
    {
        // The preview changes even for a locked vehicle, but the saved selection does not. The
        // next Start therefore shows the last owned choice again.
        activeVehicle = index;
        ShowActiveVehicle();
        if (IsOwned("Vehicle_", index, vehiclePrices))
        {
            PlayerPrefs.SetInt("SelectedVehicle", index);
        }
        else
        {
            OpenPurchasingPopUp(vehiclePrices[index], true);
        }
    }

    public void ColorClicked(int index)
    {
        activeColor = index;
        ShowActiveVehicle();
        if (IsOwned("VehicleColor_", index, colorPrices))
        {
            PlayerPrefs.SetInt("SelectedVehicleColor", index);
        }
        else
        {
            OpenPurchasingPopUp(colorPrices[index], false);
        }
    }

    void OpenPurchasingPopUp(int price, bool isVehicle)
    {
        // The popup learns whether cash covers the price; for example, 500 cash against a price of
        // 600 gives false.
        purchasingPopUp.isPurchase = Constants.GetTotalCash() >= price;
        purchasingPopUp.PurchasingType = isVehicle;
        // Turning the popup off and on again restarts it even when it is already open, so its
        // components' OnEnable runs again with the new values.
        purchasingPopUp.gameObject.SetActive(false);
        purchasingPopUp.gameObject.SetActive(true);
    }

    public void PurchaseActiveVehicle()
    {
        // Charges the price of the vehicle that is currently previewed. It then sets the same key
        // IsOwned reads and makes the vehicle the saved selection.
        Constants.ConsumeTotalCash(vehiclePrices[activeVehicle]);
        PlayerPrefs.SetInt("Vehicle_" + activeVehicle, 1);
        PlayerPrefs.SetInt("SelectedVehicle", activeVehicle);
        FindObjectOfType<UIController>().UpdateTotalCashUI();
    }

    public void PurchaseActiveColor()
    {
        Constants.ConsumeTotalCash(colorPrices[activeColor]);
        PlayerPrefs.SetInt("VehicleColor_" + activeColor, 1);
        PlayerPrefs.SetInt("SelectedVehicleColor", activeColor);
        FindObjectOfType<UIController>().UpdateTotalCashUI();
    }

    public void PlayBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        // With unlimited energy bought, the energy check is skipped and nothing is spent.
        if (PlayerPrefs.GetInt("unlimited_energy_buy", 0) == 1)
        {
            OpenLoading();
        }
        else if (PlayerPrefs.GetFloat("Energy") >= 1)
        {
            // Play needs at least one whole unit of energy; with 0.5 left, the out-of-energy popup
            // opens instead.
            energySystem.UpdateEnergy(-1);
            OpenLoading();
        }
        else
        {
            // The popup's button brings the car panel back.
            GameObject popUp = Instantiate(genericPopUp);
            // Passing false keeps the popup's local layout instead of its world position when it
            // is placed under this panel.
            popUp.transform.SetParent(transform, false);
            popUp.GetComponent<GenericPopUp>().backBtn.SetActive(false);
            popUp.GetComponent<GenericPopUp>().InitPopUp("Out Of Energy", "Not Enough Energy To Play \n Watch A Video To Get More", "OK");
            carsPanel.SetActive(false);
        }
    }

    void OpenLoading()
    {
        carsPanel.SetActive(false);
        loadingPanel.SetActive(true);
    }

    public void WatchVideoForEnergy()
    {
        IntegrationManager.Instance.ShowUnityAds_RewardedVideo("Energy", 1);
    }

    /// <summary>
    /// Only shows the car panel again; it grants no energy itself.
    /// </summary>
    public void ResumeOnWatchVideo()
    {
        carsPanel.SetActive(true);
    }
}
