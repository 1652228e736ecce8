// Stand-in for Unity IAP (a billing service, not rebuilt): the store holds the products added and answers
// every purchase unpaid. It never grants one: only a test's own call of ProcessPurchase does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal List<Product> productos = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule first)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			productos.Add(new Product(id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;

		public Product(string id, ProductType type)
		{
			definition = new ProductDefinition { id = id, storeSpecificId = id, type = type };
		}
	}

	public class ProductCollection
	{
		internal List<Product> productos;

		public Product WithID(string id)
		{
			return productos.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Tienda tienda = new Tienda { oyente = listener, products = new ProductCollection { productos = builder.productos } };
			// OnInitialized is called at once from inside Initialize, where Unity IAP reports
			// initialization later, after the store answers.
			listener.OnInitialized(tienda, tienda);
		}
	}

	//LA TIENDA: SIN PAGO, NINGUNA COMPRA SE CONCEDE
	class Tienda : IStoreController, IExtensionProvider, IAppleExtensions
	{
		public IStoreListener oyente;
		public ProductCollection products { get; set; }

		public void InitiatePurchase(Product product)
		{
			// Every purchase fails at once with PaymentDeclined; Unity IAP would open the store's
			// payment flow and could succeed.
			oyente.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(object)this;
		}

		//NADA QUE RESTAURAR
		public void RestoreTransactions(Action<bool> callback)
		{
			// Reports success at once without asking any store; Apple's restore contacts the App
			// Store first.
			callback(true);
		}
	}
}
