using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Singleton store listener for the three coin packs: saves each pack's price for ShopItem and
/// raises OnPurchaseComplete with the product id of each processed purchase.
/// </summary>
public class UnityInApp : MonoBehaviour, IStoreListener
{
	public static UnityInApp instance;
	public event Action<string> OnPurchaseComplete;
	StoreController storeController;

	void Awake()
	{
		// One instance lives across scenes; a duplicate is destroyed before it asks the store.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		ConfigurationBuilder builder = new ConfigurationBuilder();
		builder.AddProduct(Utility.COIN_PACK_1, ProductType.Consumable);
		builder.AddProduct(Utility.COIN_PACK_2, ProductType.Consumable);
		builder.AddProduct(Utility.COIN_PACK_3, ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(StoreController controller)
	{
		storeController = controller;
		PlayerPrefs.SetString(Utility.PACK_1_CURRENCY, controller.WithID(Utility.COIN_PACK_1).localizedPriceString);
		PlayerPrefs.SetString(Utility.PACK_2_CURRENCY, controller.WithID(Utility.COIN_PACK_2).localizedPriceString);
		PlayerPrefs.SetString(Utility.PACK_3_CURRENCY, controller.WithID(Utility.COIN_PACK_3).localizedPriceString);
	}

	public void BuyProduct(string productId)
	{
		storeController.InitiatePurchase(productId);
	}

	public PurchaseProcessingResult ProcessPurchase(Product product)
	{
		if (OnPurchaseComplete != null)
		{
			OnPurchaseComplete(product.id);
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase of " + product.id + " failed: " + reason);
	}
}
