// Stand-in of the Unity Ads and Chartboost SDKs, not the SDKs: no ad service is reached. Unity Ads
// is supported and ready once initialised; showing an advert prints a line and reports it
// finished.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool initialized;

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
			Host.Current.Print("ad: initialized " + appId);
		}

		public static bool isReady()
		{
			return initialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Host.Current.Print("ad: unity");
			if(options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location)
		{
			Host.Current.Print("ad: chartboost " + location);
		}
	}
}
