/*
 * Handles the no-ads purchase. On Android, Start initializes GPaymnetManagerExample and purchases
 * go through AndroidInAppPurchaseManager. The IAPXT handlers log store events and call
 * PlayerInfo.PurchaseRemoveAD when the no-ads product completes or a restore finds it bought. Each
 * handler adds a line to an in-memory log that OnGUILog draws, and OnDestroy detaches the IAPXT
 * handlers.
 */
using System.IO;
using System;
using UnityEngine;
using U3DXT.Core;
using U3DXT.iOS.IAP;
using U3DXT.iOS.Native.StoreKit;
using U3DXT.Utils;

public class IAPManager : MonoBehaviour {
	private const string SKU = "sku";
	private bool _isInitialized = false;
	private const string noAdsProductID = "Branch_Noads";

	private string _log = "Debug log:";
	private Vector2 _scrollPosition = Vector2.zero;

	// Use this for initialization
	void Start () {
		// The object persists across scene loads, so purchase handling outlives the scene that
		// created it.
		DontDestroyOnLoad(this.gameObject);
		AndroidInit();
	}

	static void SuccsesPurchase()
	{
		// If billing is not ready, nothing is queued: an error message shows and init is retried,
		// so the user has to buy again.
		if (GPaymnetManagerExample.isInited)
		{
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase("branch_noads");
		} else
		{
			AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
			GPaymnetManagerExample.init();
		}
	}

	public void FailPurchase()
	{
		if (GPaymnetManagerExample.isInited)
		{
			// android.test.item_unavailable is a Google Play test ID that always fails, which
			// exercises the failure path.
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase("android.test.item_unavailable");
		} else
		{
			AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
		}
	}
	
	public void ConsumeProduct()
	{
		if (GPaymnetManagerExample.isInited)
		{
			// The test item is consumed only when the inventory shows it is owned; otherwise an
			// error message shows.
			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased("android.test.purchased"))
			{
				GPaymnetManagerExample.consume("android.test.purchased");
			} else
			{
				AndroidMessage.Create("Error", "You do not own product to consume it");
			}
			
		} else
		{
			AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
		}
	}
	
	void AndroidInit()
	{
		GPaymnetManagerExample.init();
	}

	public static void ShowReviewPage()
	{
		IAPXT.ShowStore("YOUR_APP_STORE_ID");
	}
	
	public static void PurchaseNoAds () {
		SuccsesPurchase();
	}
	
	public static void Restore () {
		GPaymnetManagerExample.RestoreIAB();
	}

	void OnDestroy(){
		IAPXT.InitializationCompleted -= OnInitializationCompleted;
		IAPXT.InitializationFailed -= OnInitializationFailed;
		IAPXT.TransactionCompleted -= OnTransactionCompleted;
		IAPXT.TransactionFailed -= OnTransactionFailed;
		IAPXT.DownloadUpdated -= OnDownloadUpdated;
		IAPXT.RestorationCompleted -= OnRestorationCompleted;
		IAPXT.RestorationFailed -= OnRestorationFailed;
	}

	public static bool IsPurcahseNoAd()
	{
		// The answer comes from IAPXT's record of purchases, keyed by the iOS product ID, which
		// differs in case from the Android SKU.
		return IAPXT.HasBought(noAdsProductID);
	}

	void OnInitializationCompleted(object sender, InitializationEventArgs e) {
		Log("InitializationCompleted");
		SKProduct product = IAPXT.GetProduct(noAdsProductID);
		// A null product means the store returned no listing for that ID.
		if (product == null) {
			Log("Error: Product not defined: "+noAdsProductID);
			return;
		}
		Log("title: "+product.localizedTitle);
		Log("description: "+product.localizedDescription);
		decimal price = product.price;
		Log("price type: "+price.GetType());
		Log("price: "+price);
		Log("localized price: "+product.localizedPrice);
	}

	void OnInitializationFailed(object sender, InitializationEventArgs e) {
		Log("InitializationFailed: "+Json.Serialize(e.invalidIDs));
	}

	void OnTransactionCompleted(object sender, TransactionEventArgs e) {
		Log("TransactionCompleted: "+e.productID+", "+e.quantity);
		if(e.productID.Equals(noAdsProductID))
		{
			PlayerInfo.PurchaseRemoveAD();
		}
		// For hosted content, logs each file under persistentDataPath/downloads/<productID> with
		// its size.
		if (e.hasDownloads) {
			string filePath = Application.persistentDataPath+"/downloads/"+e.productID;
			Log("has downloads at: "+filePath);
			PrintFile(filePath, filePath);
		}
	}
	
	void OnTransactionFailed(object sender, TransactionEventArgs e) {
		Log("TransactionFailed: "+e.productID+", "+e.quantity+", "+e.error.LocalizedDescription());
	}
	
	void OnDownloadUpdated(object sender, DownloadEventArgs e) {
		Log("DownloadUpdated: "+e.downloads[0].downloadState+", "+e.downloads[0].progress);
	}
	
	void OnRestorationCompleted(object sender, EventArgs e) {
		Log("RestorationCompleted");
		// A restore reapplies the no-ads flag only when IAPXT reports the product as bought.
		if(IsPurcahseNoAd())
		{
			PlayerInfo.PurchaseRemoveAD();
		}
	}
	
	void OnRestorationFailed(object sender, U3DXTErrorEventArgs e) {
		Log("RestorationFailed: "+e.domain+", "+e.code+", "+e.description);
	}

	/// <summary>
	/// A directory logs a D line and recurses over Directory.GetFiles, which returns only files, so
	/// subfolders are not walked. A file logs its byte length. Any I/O error ends the walk and goes
	/// to the console.
	/// </summary>
	void PrintFile(string filePath, string basePath) {
		try {
			if (Directory.Exists(filePath)) {
				Log("D\t"+MakeRelativePath(basePath, filePath));
				string[] files = Directory.GetFiles(filePath);
				foreach(string filename in files) {
					PrintFile(filename, basePath);
				}
			}else{
				FileInfo finfo = new FileInfo(filePath);
				Log(""+finfo.Length+"\t"+MakeRelativePath(basePath, filePath));
			}
		}catch (Exception e) {
			Debug.Log("Exception: "+e);
		}
	}
	
	/// <summary>
	/// Example: from /d/p to /d/p/f.txt gives p/f.txt, because a base without a trailing slash
	/// treats p as a file name. Escapes such as %20 are then decoded and slashes become the
	/// platform separator.
	/// </summary>
	public static string MakeRelativePath(string fromPath, string toPath) {
		Uri fromUri = new Uri(fromPath);
		Uri toUri = new Uri(toPath);
		
		Uri relativeUri = fromUri.MakeRelativeUri(toUri);
		string relativePath = Uri.UnescapeDataString(relativeUri.ToString());
		return relativePath.Replace('/', Path.DirectorySeparatorChar);
	}
	
	void OnGUILog() {
		// Draws the log over the lower half of the screen, 50 px in from the left, right and
		// bottom edges.
		GUILayout.BeginArea(new Rect(50, Screen.height/2, Screen.width-100, Screen.height/2-50));
		_scrollPosition = GUILayout.BeginScrollView(_scrollPosition);
		GUI.skin.box.wordWrap = true;
		GUI.skin.box.alignment = TextAnchor.UpperLeft;
		GUILayout.Box(_log, GUILayout.ExpandHeight(true));
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}

	private void Log(string str) {
		_log += "\n"+str;
		// An infinite y makes the scroll view clamp to its bottom, so the newest line stays in
		// view.
		_scrollPosition.y = float.PositiveInfinity;
	}

	/// <summary>
	/// Of these OnePF billing callbacks, only this one changes state (_isInitialized); the others
	/// only write to the console.
	/// </summary>
	void billingSupportedEvent()
	{
		_isInitialized = true;
		Debug.Log("billingSupportedEvent");
	}

	void billingNotSupportedEvent(string error)
	{
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	void queryInventorySucceededEvent(OnePF.Inventory inventory)
	{
		Debug.Log("queryInventorySucceededEvent: " + inventory);
	}
	
	void queryInventoryFailedEvent(string error)
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
	}

	//Purcahse listners
	void purchaseSucceededEvent(OnePF.Purchase purchase)
	{
		Debug.Log("purchaseSucceededEvent: " + purchase);
	}
	
	void purchaseFailedEvent(int errorCode, string errorMessage)
	{
		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}

	//Consume listners
	void consumePurchaseSucceededEvent(OnePF.Purchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}

	void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}

}
