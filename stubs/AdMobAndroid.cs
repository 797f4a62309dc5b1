// Stand-in for the AdMob Android plug-in, not its code: no ad is fetched or shown; each call only
// says what it was asked to do.
using UnityEngine;

public class AdMobAndroid
{
	public static void hideBanner(bool hide)
	{
		Debug.Log(hide ? "AdMob: banner hidden" : "AdMob: banner shown");
	}

	public static void refreshAd()
	{
		Debug.Log("AdMob: ad refresh asked (no ad here)");
	}
}
