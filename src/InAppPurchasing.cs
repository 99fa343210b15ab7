using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Crystal packs sold through the store; the store is initialized on first use.
/// </summary>
public class InAppPurchasing : IStoreListener
{
	/// <summary>
	/// Crystal quantities of the packs on sale, each the product "crystals_" + quantity.
	/// </summary>
	public static readonly int[] crystalPacks = { 10, 50, 100 };

	static InAppPurchasing listener;
	static IStoreController storeController;

	static string ProductId(int quantity)
	{
		return "crystals_" + quantity;
	}

	static void InitializeStore()
	{
		if (listener != null)
			return;

		listener = new InAppPurchasing();
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		for (int i = 0; i < crystalPacks.Length; i++)
			builder.AddProduct(ProductId(crystalPacks[i]), ProductType.Consumable);

		UnityPurchasing.Initialize(listener, builder);
	}

	/// <summary>
	/// The store's price text, empty while the store gives none.
	/// </summary>
	public static string GetLocalizedPriceForCrystals(int quantity)
	{
		InitializeStore();

		if (storeController == null)
			return string.Empty;

		return storeController.products.WithID(ProductId(quantity)).metadata.localizedPriceString;
	}

	/// <summary>
	/// Starts the purchase; the crystals are added in ProcessPurchase, once the store reports it paid.
	/// </summary>
	public static void BuyCrystals(int quantity)
	{
		InitializeStore();

		if (storeController != null)
			storeController.InitiatePurchase(ProductId(quantity));
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		storeController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.LogWarning("Store not initialized: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		for (int i = 0; i < crystalPacks.Length; i++)
		{
			if (e.purchasedProduct.definition.id == ProductId(crystalPacks[i]))
			{
				PlayerDataHelper.instance.Crystals += crystalPacks[i];
				PlayerData.instance.StorePlayerData();
			}
		}

		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
	}
}
