// Stand-in for the Android in-app billing plug-in (IABAndroid and IABAndroidManager), not its
// code: the device supports billing, every purchase answers unpaid (failed) and restoring reports
// nothing bought. Only a test's own call, RecordPurchaseForTest, may record an item as bought.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IABAndroid
{
	static readonly List<string> boughtInTests = new List<string>();

	public static void init(string publicKey)
	{
		Debug.Log("IAB: billing ready");
		if (IABAndroidManager.billingSupportedEvent != null)
			IABAndroidManager.billingSupportedEvent(true);
	}

	public static void enableLogging(bool shouldEnable) { }

	public static void purchaseProduct(string productId)
	{
		Debug.Log("IAB: purchase of '" + productId + "' refused (no payment here)");
		if (IABAndroidManager.purchaseFailedEvent != null)
			IABAndroidManager.purchaseFailedEvent(productId, "unpaid");
	}

	public static void restoreTransactions()
	{
		string[] restored = boughtInTests.ToArray();
		boughtInTests.Clear();
		foreach (string productId in restored)
			if (IABAndroidManager.purchaseSucceededEvent != null)
				IABAndroidManager.purchaseSucceededEvent(productId, "restored");
	}

	/// <summary>
	/// For tests only: the next restore reports this item as bought, once.
	/// </summary>
	public static void RecordPurchaseForTest(string productId) { boughtInTests.Add(productId); }
}

public class IABAndroidManager
{
	public static Action<bool> billingSupportedEvent;
	public static Action<Hashtable> purchaseSignatureVerifiedEvent;
	public static Action<string, string> purchaseSucceededEvent;
	public static Action<string, string> purchaseFailedEvent;
	public static Action<string, string> purchaseCancelledEvent;
}
