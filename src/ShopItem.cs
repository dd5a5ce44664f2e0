/*
 * Drives one shop entry, which earns coins through a rewarded video, buys an item with coins, or
 * buys it through an in-app purchase. Ad and store callbacks both arrive as item names at
 * OnCompletePurchase. Every enabled entry listens, but it credits coinAmount only when the name
 * equals this entry's itemName.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopItem : MonoBehaviour
{
	public int coinAmount;
	public bool buyUsingCoin;
	public Text coinText;
	public GameObject notEnoughCoinPanel;
	public Text currencyText;

	public String itemName = string.Empty;

	void OnEnable()
	{
		// These subscriptions are paired with the removals in OnDisable, so a disabled or
		// destroyed entry stops receiving purchase callbacks.
		AdMob.instance.OnUnityAdFinished += OnCompletePurchase;
		UnityInApp.instance.OnPurchaseComplete += OnCompletePurchase;

		coinText.text = coinAmount + " Coins";
		if (notEnoughCoinPanel) notEnoughCoinPanel.SetActive(false);
		if (currencyText)
		{
			// Reads the saved store price under "Currency " plus the item name, falling back to
			// the text already set in the scene.
			currencyText.text = PlayerPrefs.GetString("Currency " + itemName, currencyText.text);
		}
	}

	void OnDisable()
	{
		AdMob.instance.OnUnityAdFinished -= OnCompletePurchase;

		UnityInApp.instance.OnPurchaseComplete -= OnCompletePurchase;
	}
	public void Buy()
	{
		SoundController.instance.ButtonClickAudio();
		if (itemName == "WatchVideo")
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				AdMob.instance.ShowUnityAdd();
			}
			else
			{
				ShopController.instance.nointerconnectionpanelGameobject.SetActive(true);
			}
		}
		else if (buyUsingCoin)
		{
			if (GameManager.instance.TotalCoin >= coinAmount)
			{
				GameManager.instance.TotalCoin -= coinAmount;
				// The item name becomes the unlock flag key; ToolDetails reads its flag under a
				// tool's enum name.
				PlayerPrefs.SetInt(itemName, 1);
				GameManager.instance.BuyTool(itemName);

				CloseButtonClicked();
			}
			else
			{
				Debug.Log("Not enough coin ");
				notEnoughCoinPanel.SetActive(true);
			}
		}
		else
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				UnityInApp.instance.BuyProduct(itemName);
			}
			else
			{
				ShopController.instance.nointerconnectionpanelGameobject.SetActive(true);
			}
		}
	}
	void OnCompletePurchase(string itemName)
	{
		if (itemName == this.itemName)
		{
			ShopController.instance.TotalCoin += coinAmount;
		}
	}

	public void CloseButtonClicked()
	{
		Time.timeScale = 1;
		GameManager.instance.popUpParent.gameObject.SetActive(false);
		DestroyObject(gameObject);
	}

	public void ShopButtonClicked()
	{
		Time.timeScale = 1;
		PlayerPrefs.SetString(Utility.LAST_STATE, Utility.MAIN_MENU);
		SceneManagement.instance.LoadScene(Utility.SHOP);
	}

	public void ShopButtonClickedFromGamePlay()
	{
		Time.timeScale = 1;
		// GAME_PLAY is a mutable static that free mode overwrites with the free-mode scene name,
		// so the saved state follows the current mode.
		PlayerPrefs.SetString(Utility.LAST_STATE, Utility.GAME_PLAY);
		SceneManagement.instance.LoadShopSceneFromGamePlay(Utility.SHOP);
		GameManager.instance.popUpParent.gameObject.SetActive(false);
		DestroyObject(gameObject);
	}
}
