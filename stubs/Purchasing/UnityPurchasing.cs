// Stands in for Unity IAP's store (UnityEngine.Purchasing): UnityPurchasing.Initialize, the
// controller and its products, the listener and the result and reason types. The store answers
// unpaid: it initialises on a later frame, a purchase fails on a later frame with PaymentDeclined
// (printing `store: <id> payment declined`), and no product has a receipt unless a test gives it
// one with GiveReceipt.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		static readonly HashSet<string> receipts = new HashSet<string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var controller = new StoreController(listener, builder.products);
			Player.Later(() => listener.OnInitialized(controller, new ExtensionProvider()));
		}

		// For tests only: the product with this id has a receipt from now on.
		internal static void GiveReceipt(string id)
		{
			receipts.Add(id);
		}

		internal static bool HasReceipt(string id)
		{
			return receipts.Contains(id);
		}

		// A reset (StandIn.Player.Reset) takes every receipt away.
		static UnityPurchasing()
		{
			Player.Resetting += receipts.Clear;
		}

		class StoreController : IStoreController
		{
			readonly IStoreListener listener;

			public ProductCollection products { get; }

			public StoreController(IStoreListener listener, List<ProductDefinition> definitions)
			{
				this.listener = listener;
				products = new ProductCollection(definitions);
			}

			public void InitiatePurchase(Product product)
			{
				Player.Later(() =>
				{
					Player.Print("store: " + product.definition.id + " payment declined");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				});
			}
		}

		class ExtensionProvider : IExtensionProvider
		{
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
	}

	public class ProductCollection
	{
		readonly List<Product> all = new List<Product>();

		internal ProductCollection(List<ProductDefinition> definitions)
		{
			foreach (var definition in definitions) all.Add(new Product(definition));
		}

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class ProductDefinition
	{
		public string id { get; }

		internal ProductDefinition(string id)
		{
			this.id = id;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public bool availableToPurchase => true;
		public bool hasReceipt => UnityPurchasing.HasReceipt(definition.id);

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	// Never raised: the stand-in store always initialises.
	public enum InitializationFailureReason
	{
	}
}
