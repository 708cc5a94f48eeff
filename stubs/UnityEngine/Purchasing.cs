// Stand-in for Unity IAP (UnityEngine.Purchasing): billing that answers unpaid. Initialize answers
// OnInitialized with the products added; every purchase fails (OnPurchaseFailed) on the next frame.
// The receipt validator holds no key and refuses every receipt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelledPurchase, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RegisterPurchaseDeferredListener(Action<Product> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IStoreController { void InitiatePurchase(string productId); }
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type) { this.id = storeSpecificId = id; }
		public string id { get; }
		public string storeSpecificId { get; }
	}

	public class Product
	{
		public Product(ProductDefinition definition) { this.definition = definition; }
		public ProductDefinition definition { get; }
		public bool hasReceipt { get { return receipt != null; } }
		public string receipt { get; set; }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id, type)); return this; }
	}

	public abstract class UnityPurchasing
	{
		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;
			internal List<Product> products;
			public void InitiatePurchase(string productId)
			{
				Debug.Log("IAP purchase " + productId + ": unpaid");
				Product p = products.FirstOrDefault(x => x.definition.id == productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable));
				SynchronizationContext.Current.Post(_ => listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined), null);
			}
			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
			public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener, products = builder.products.Select(d => new Product(d)).ToList() };
			listener.OnInitialized(store, store);
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt { string productID { get; } }
	public class IAPSecurityException : Exception { public IAPSecurityException(string message) : base(message) { } }
	public class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
	public class AppleTangle { public static byte[] Data() { return new byte[0]; } }

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }
		public IPurchaseReceipt[] Validate(string unityIAPReceipt) { throw new IAPSecurityException("no store key: receipt refused"); }
	}
}
