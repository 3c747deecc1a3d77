/*
 * Shows or hides shop offers from saved state whenever the panel is enabled. The SpecialShop
 * preference is copied into GameManager.SPECIAL_SHOP: 0 shows the special offer and hides the
 * sales one. 1 hides the special offer and shows sales only when the SpecialShop2 date is an
 * earlier day, and other values leave both untouched. The no-ads and free-coin offers appear only
 * while no-ads is not purchased.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class SalePanelController : MonoBehaviour
{
	public GameObject SpecialObject;
	public GameObject SalesObject;
	public GameObject NoadsObject;
	public GameObject FreeCoinObject;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnEnable()
	{
		RefreshSaleStatus();
	}

	public void RefreshSaleStatus()
	{
		GameManager.Instance.SPECIAL_SHOP = PlayerPrefs.GetInt("SpecialShop", 0);

		if (GameManager.Instance.SPECIAL_SHOP == 0) 
		{
			SpecialObject.SetActive(true);
			SalesObject.SetActive(false);
			
		} 
		else if (GameManager.Instance.SPECIAL_SHOP == 1) 
		{
			SpecialObject.SetActive(false);
			DateTime SpecialShop2 = DateTime.ParseExact((PlayerPrefs.GetString("SpecialShop2")).ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
			if (SpecialShop2.DayOfYear < DateTime.Now.DayOfYear || SpecialShop2.Year < DateTime.Now.Year) 
			{
				SalesObject.SetActive(true);
			} 
			else 
			{
				// On the same day as the stored sale date, the main panel is told by message to
				// refresh its second gift display instead.
				SalesObject.SetActive(false);
				TSUIController.Instance.mainPanel.SendMessage ("RefreshSecondGiftDisplay");
			}
		}

		if (ADSController.Instance.IsNoAdsInAppPurchased())
		{
			NoadsObject.SetActive(false);
			FreeCoinObject.SetActive(false);
		}
		else
		{
			NoadsObject.SetActive(true);
			FreeCoinObject.SetActive(true);
		}
	}

	void OnDisable ()
	{
	
	}

	public void ScaleXZero()
	{
		// Only y is zeroed; x and z stay 1, which collapses the panel vertically.
		transform.localScale = new Vector3 (1, 0, 1);
	}

	public void ScaleXOne()
	{
		transform.localScale = Vector3.one;
	}
}
