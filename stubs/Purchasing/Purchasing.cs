// Stand-in for Unity IAP (UnityEngine.Purchasing): products and the codeless purchase button.
// Its store answers unpaid (PaymentDeclined); only a test may set StoreStandIn.NextAnswer for one purchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PaymentDeclined, DuplicateTransaction }

	public class ProductDefinition
	{
		public string id;
		public ProductDefinition(string id) { this.id = id; }
	}

	public class Product
	{
		public ProductDefinition definition;
		public Product(ProductDefinition definition) { this.definition = definition; }
	}

	public enum StoreAnswer { Unpaid, Completed, Duplicate }

	// Test-only switch: the store's answer to the next purchase, back to Unpaid after one use.
	public static class StoreStandIn
	{
		public static StoreAnswer NextAnswer = StoreAnswer.Unpaid;
	}

	// The codeless IAP button: pressing it buys productId from the stand-in store.
	public class IAPButton : MonoBehaviour
	{
		public string productId;
		public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
		public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

		// Unity's UnityEvent<Product> and UnityEvent<Product, PurchaseFailureReason>: listeners called in order.
		public class OnPurchaseCompletedEvent
		{
			readonly List<Action<Product>> listeners = new List<Action<Product>>();
			public void AddListener(Action<Product> call) => listeners.Add(call);
			public void Invoke(Product product) { foreach (var call in listeners.ToArray()) call(product); }
		}

		public class OnPurchaseFailedEvent
		{
			readonly List<Action<Product, PurchaseFailureReason>> listeners = new List<Action<Product, PurchaseFailureReason>>();
			public void AddListener(Action<Product, PurchaseFailureReason> call) => listeners.Add(call);
			public void Invoke(Product product, PurchaseFailureReason reason) { foreach (var call in listeners.ToArray()) call(product, reason); }
		}

		public void PurchaseProduct()
		{
			StoreAnswer answer = StoreStandIn.NextAnswer;
			StoreStandIn.NextAnswer = StoreAnswer.Unpaid;
			Product product = new Product(new ProductDefinition(productId));
			Host.Write("IAP: purchase " + productId + " -> " + answer);
			if (answer == StoreAnswer.Completed)
				onPurchaseComplete.Invoke(product);
			else
				onPurchaseFailed.Invoke(product, answer == StoreAnswer.Duplicate ? PurchaseFailureReason.DuplicateTransaction : PurchaseFailureReason.PaymentDeclined);
		}
	}
}
