/*
 * Stand-in for the Appodeal ad SDK, an ad service that can't be had here. Once initialized with
 * REWARDED_VIDEO a video is loaded; show plays it and, on the next engine step, after show has
 * returned as on a phone, reports it shown, finished and closed, then loads the next one. 8 is the
 * bottom banner, shown and hidden. What a player would see is printed.
 */
using System.Collections.Generic;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed();
	}
}

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int BANNER = 4;
		public const int BANNER_BOTTOM = 8;
		public const int REWARDED_VIDEO = 128;
		static IRewardedVideoAdListener listener;
		static int adTypes;
		static bool videoLoaded;
		static bool locationPermissionCheck = true;
		static List<string> disabledNetworks = new List<string>();

		public static void disableLocationPermissionCheck()
		{
			locationPermissionCheck = false;
		}
		public static void disableNetwork(string network)
		{
			disabledNetworks.Add(network);
		}
		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener rewardedVideoListener)
		{
			listener = rewardedVideoListener;
		}
		public static void initialize(string appKey, int types)
		{
			adTypes = types;
			videoLoaded = false;
			loadVideo();
		}
		static void loadVideo()
		{
			if ((adTypes & REWARDED_VIDEO) == 0)
				return;
			videoLoaded = true;
			if (listener != null)
				listener.onRewardedVideoLoaded();
		}
		public static bool isLoaded(int adType)
		{
			return adType == REWARDED_VIDEO && videoLoaded;
		}
		public static bool show(int adType)
		{
			if (adType == BANNER_BOTTOM)
				System.Console.WriteLine("banner shown");
			return adType == BANNER_BOTTOM;
		}
		public static bool show(int adType, string placement)
		{
			if (adType != REWARDED_VIDEO || !videoLoaded)
				return false;
			videoLoaded = false;
			System.Console.WriteLine("video playing: " + placement);
			IRewardedVideoAdListener l = listener;
			Engine.nextStep.Add(() => {
				l.onRewardedVideoShown();
				l.onRewardedVideoFinished(1, "reward");
				l.onRewardedVideoClosed();
				loadVideo();
			});
			return true;
		}
		public static void hide(int adType)
		{
			if (adType == BANNER_BOTTOM)
				System.Console.WriteLine("banner hidden");
		}
	}
}
