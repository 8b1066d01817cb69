/*
 * Slides the store panel in with its tween on Start and fills each price label from
 * IntegrationManager's localized price for the matching SKU. SKU, PriceVales and goldPrices are
 * matched by index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Store : MonoBehaviour
{
	public TweenPosition tweenPos;
	public Text[] goldPrices;

	public int[] PriceVales = { 3 , 5, 7 };
	public string[] SKU = { "gp_1", "gp_2", "gp_3" }; 
	// Use this for initialization
	void Start ()
	{
		tweenPos.enabled = true;
		tweenPos.ResetToBeginning ();
		tweenPos.PlayForward ();
		SetServerValues ();
		
	}

	void SetServerValues()
	{
		print ("server values");
		string val;

		for (int i = 0; i < PriceVales.Length; i++) 
		{
			val = IntegrationManager.Instance.getLocalizePrice (SKU[i]);

			if (val != string.Empty) 
			{
				goldPrices [i].text = val;
			}
			else
			{
				// Fallback when the localized price is empty; for example, 3 gives "3.99$".
				goldPrices [i].text = PriceVales [i] + ".99$";
			}
		}

	}

	// Update is called once per frame
	void Update () {

	}

	public void BackBtnClicked()
	{
		// In the MainMenu scene the object is destroyed; elsewhere it is only hidden.
		if (SceneManager.GetActiveScene().name == "MainMenu") 
		{
			Destroy(this.gameObject);
		}
		else 
		{
			this.gameObject.SetActive (false);
		}
	}

	public void Back_BtnClicked()
	{
		this.gameObject.SetActive (false);
	}


	public void CurrencyPack(string val)
	{
		IntegrationManager.Instance.Purchase_Consumable (val);
	}

}
