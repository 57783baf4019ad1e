// Stand-in for the mobile ad service, which is not rebuilt here; not the ad plugin's code. No
// network and no real ads: a banner writes a line when it is shown and when it is destroyed.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		/// <summary>How many banners are on screen.</summary>
		public static int onScreen;
		readonly AdPosition position;
		bool shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.position = position;
		}

		public void LoadAd(AdRequest request) { }

		public void Show()
		{
			if (shown) return;
			shown = true;
			onScreen++;
			Console.WriteLine("banner shown at " + position);
		}

		public void Destroy()
		{
			if (!shown) return;
			shown = false;
			onScreen--;
			Console.WriteLine("banner destroyed");
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
