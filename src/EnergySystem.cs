/*
 * Energy bar kept in PlayerPrefs under "Energy". The fill amount is the stored energy divided by
 * totalEnergy.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergySystem : MonoBehaviour {

    public Image filler;
    public float totalEnergy = 10;
    public float currEnergy = 2;


    void OnEnable()
    {
        // OnEnable runs before Start, so on a first launch with no saved key this reads 0 and the
        // bar starts empty. Start then saves totalEnergy and refreshes the bar.
        currEnergy = PlayerPrefs.GetFloat("Energy");
        UpdateUI();
    }
    void Start () {

        if (!PlayerPrefs.HasKey("Energy"))
        {
            PlayerPrefs.SetFloat("Energy", totalEnergy);
        }
        UpdateUI();
	}

    public void UpdateEnergy(float value)
    {
        // Adds value to the stored amount without clamping. For example, 8 plus 5 stores 13 and
        // sets the fill to 1.3 when totalEnergy is 10.
        PlayerPrefs.SetFloat("Energy", PlayerPrefs.GetFloat("Energy") + value);
        UpdateUI();
    }

    void UpdateUI()
    {
        currEnergy = PlayerPrefs.GetFloat("Energy");
        filler.fillAmount = currEnergy / totalEnergy;
    }

}
