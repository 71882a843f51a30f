// Stand-ins for the ad services: they show no ad, and write one line saying so.
using System;
using UnityEngine;

namespace GssAdSdk
{
	public static class MelrovikAds
	{
		public static void destroyBanners() => Console.WriteLine("ad: banners destroyed (no ad shown)");
	}
}

public static class AlternateAdCall
{
	public static void CallInterstitialAd(string place) => Console.WriteLine("ad: interstitial " + place + " (no ad shown)");
}

// the component of the scene object "UnityAds"
public class UnityAds : MonoBehaviour
{
	public void ShowUnityVideo() => Console.WriteLine("ad: video (no ad shown)");
}
