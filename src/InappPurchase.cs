using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Every id in product_ids is registered as a consumable. amount[i] is the coin grant for
/// product_ids[i], so both arrays must line up.
/// </summary>
public class InappPurchase : MonoBehaviour, IStoreListener {
	/// <summary>
	/// Static, so the controller survives scene reloads and Start initializes purchasing only once.
	/// instance is reassigned in each scene.
	/// </summary>
	private static IStoreController m_StoreController;


	private static IExtensionProvider m_StoreExtensionProvider;

	public string[] product_ids;

	public int[] amount;
	public static InappPurchase instance;
	void Start () {
		instance = this;
		if (m_StoreController == null) {
			InitializePurchasing ();
		}
	}

	public void InitializePurchasing () {
		if (IsInitialized ()) {
			return;
		}
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		for (int i = 0; i < product_ids.Length; i++) {
			builder.AddProduct (product_ids [i], ProductType.Consumable);
		}

		UnityPurchasing.Initialize (this, builder);
	}

	private bool IsInitialized () {

		// Both are set together only in OnInitialized, so this stays false after a failed
		// initialization.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// Holds the latest status or failure text for display.
	/// </summary>
	public string errormsg = "hello";

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		errormsg = "Initialized";
	}


	public void OnInitializeFailed (InitializationFailureReason error) {
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
		errormsg = "Initialized fail " + error.ToString ();
	}

	/// <summary>
	/// index must be within product_ids.
	/// </summary>
	public void BuyConsumable (int index) {
		BuyProductID (product_ids [index]);
	}

	void BuyProductID (string productId) {
		// If Purchasing has been initialized ...
		if (IsInitialized ()) {
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID (productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase) {
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				m_StoreController.InitiatePurchase (product);

			}
			// Otherwise ...
			else {
				// ... report the product look-up failure situation  
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		} else {
			// Otherwise ...
			// .. report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initiailization.
			Debug.Log ("BuyProductID FAIL. Not initialized.");
			errormsg = "BuyProductID FAIL. Not initialized.";
		}
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {
		for (int i = 0; i < product_ids.Length; i++) {
			// Ordinal comparison, so ids must match exactly. An id listed twice grants each
			// matching amount.
			if (String.Equals (args.purchasedProduct.definition.id, product_ids [i], StringComparison.Ordinal)) {
				// The coins are granted through the object named Menu, so a purchase processed
				// while no such object is loaded grants nothing.
				GameObject obj = GameObject.Find ("Menu");
				if (obj) {
					Menu m = obj.GetComponent<Menu> ();
					m.purchasecomplete (amount [i]);
				}
			}
		}

		// Complete tells the store the purchase is finished, and it will not be delivered again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason) {
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		errormsg = string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason);
	}
}
