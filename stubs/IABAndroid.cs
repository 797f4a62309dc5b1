// Stand-in for the Android in-app billing plug-in (IABAndroid and IABAndroidManager), not its
// code: the device supports billing, every purchase answers unpaid (failed) and restoring reports
// nothing bought. Only a test's own call, RecordPurchaseForTest, may record an item as bought.
// As on a device, the answers come back on a later frame, through the IABAndroidManager object.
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
		IABAndroidManager.Answer(() => {
			if (IABAndroidManager.billingSupportedEvent != null)
				IABAndroidManager.billingSupportedEvent(true);
		});
	}

	public static void enableLogging(bool shouldEnable) { }

	public static void purchaseProduct(string productId)
	{
		Debug.Log("IAB: purchase of '" + productId + "' refused (no payment here)");
		IABAndroidManager.Answer(() => {
			if (IABAndroidManager.purchaseFailedEvent != null)
				IABAndroidManager.purchaseFailedEvent(productId, "unpaid");
		});
	}

	public static void restoreTransactions()
	{
		string[] restored = boughtInTests.ToArray();
		boughtInTests.Clear();
		IABAndroidManager.Answer(() => {
			foreach (string productId in restored)
				if (IABAndroidManager.purchaseSucceededEvent != null)
					IABAndroidManager.purchaseSucceededEvent(productId, "restored");
		});
	}

	/// <summary>
	/// For tests only: the next restore reports this item as bought, once.
	/// </summary>
	public static void RecordPurchaseForTest(string productId) { boughtInTests.Add(productId); }
}

public class IABAndroidManager : MonoBehaviour
{
	public static Action<bool> billingSupportedEvent;
	public static Action<Hashtable> purchaseSignatureVerifiedEvent;
	public static Action<string, string> purchaseSucceededEvent;
	public static Action<string, string> purchaseFailedEvent;
	public static Action<string, string> purchaseCancelledEvent;

	readonly List<Action> answers = new List<Action>();

	internal static void Answer(Action answer)
	{
		IABAndroidManager manager = FindObjectOfType(typeof(IABAndroidManager)) as IABAndroidManager;
		if (manager == null)
			manager = new GameObject("IABAndroidManager").AddComponent<IABAndroidManager>();
		manager.answers.Add(answer);
	}

	void Update()
	{
		Action[] due = answers.ToArray();
		answers.Clear();
		foreach (Action answer in due)
			answer();
	}
}
