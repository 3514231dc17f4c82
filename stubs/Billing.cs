// Stand-in for the billing plugins, which answer unpaid: the Android in-app billing plugin
// (SA_Singleton, AndroidInAppPurchaseManager, AndroidMessage, GPaymnetManagerExample), U3DXT's iOS
// store (IAPXT and its event args) and OpenIAB's OnePF types. Nothing is ever bought.
using System;
using U3DXT.iOS.Native.StoreKit;
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
	static T single;
	public static T instance { get { if (single == null) single = new T(); return single; } }
}

public class AndroidInventory
{
	public bool IsProductPurchased(string productId) { return false; }
}

public class AndroidInAppPurchaseManager
{
	public AndroidInventory inventory = new AndroidInventory();
	/// <summary>
	/// This stub only prints a refusal; the plugin's purchase opens the Google Play purchase flow.
	/// </summary>
	public void purchase(string productId) { Host.Say("billing", "purchase " + productId + " refused: unpaid"); }
}

public class AndroidMessage
{
	public static void Create(string title, string message) { Host.Say("dialog", title + ": " + message); }
}

public static class GPaymnetManagerExample
{
	public static bool isInited;

	public static void init()
	{
		isInited = true;
		Host.Say("billing", "init");
	}

	public static void consume(string productId) { Host.Say("billing", "consume " + productId); }
	public static void RestoreIAB() { Host.Say("billing", "restore"); }
}

namespace OnePF
{
	public class Inventory { }
	public class Purchase { }
}

namespace U3DXT.Core
{
	public class U3DXTErrorEventArgs : EventArgs
	{
		public string domain, description;
		public int code;
	}
}

namespace U3DXT.Utils
{
	public static class Json
	{
		public static string Serialize(object obj) { return System.Text.Json.JsonSerializer.Serialize(obj); }
	}
}

namespace U3DXT.iOS.Native.StoreKit
{
	public class SKProduct
	{
		public string localizedTitle, localizedDescription, localizedPrice;
		public decimal price;
	}

	public class SKDownload
	{
		public string downloadState;
		public float progress;
	}

	public class NSError
	{
		public string LocalizedDescription() { return "unpaid"; }
	}
}

namespace U3DXT.iOS.IAP
{
	public class InitializationEventArgs : EventArgs { public string[] invalidIDs; }
	public class DownloadEventArgs : EventArgs { public SKDownload[] downloads; }

	public class TransactionEventArgs : EventArgs
	{
		public string productID;
		public int quantity;
		public bool hasDownloads;
		public NSError error;
	}

	public static class IAPXT
	{
		/// <summary>
		/// Nothing in this stub raises any of these events, so subscribed handlers never run; the
		/// real IAPXT raises them when the store replies.
		/// </summary>
		public static event EventHandler<InitializationEventArgs> InitializationCompleted, InitializationFailed;
		public static event EventHandler<TransactionEventArgs> TransactionCompleted, TransactionFailed;
		public static event EventHandler<DownloadEventArgs> DownloadUpdated;
		public static event EventHandler RestorationCompleted;
		public static event EventHandler<U3DXT.Core.U3DXTErrorEventArgs> RestorationFailed;

		public static bool HasBought(string productId) { return false; }
		// No store answers here, so no product is known.
		public static SKProduct GetProduct(string productId) { return null; }
		public static void ShowStore(string appId) { Host.Say("billing", "store page " + appId); }
	}
}
