// Stand-in for the mobile ads SDK's C# interface (namespace GoogleMobileAds.Api), written from the game's AdManager:
// banner, interstitial and rewarded video ads, only what it calls and subscribes. No network: a load succeeds while
// Engine.Reachability is reachable, else fails; every answer arrives through Engine.Post on a later frame. A shown
// rewarded video waits for the host's Close(watched). Engine.Cleared drops the rewarded video's instance.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The SDK's start-up (nothing to set up here).
	/// </summary>
	public static class MobileAds
	{
		public static void Initialize(string _appId)
		{
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Bottom,
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	/// <summary>
	/// What every ad format shares: its events and a load answered on a later frame.
	/// </summary>
	public abstract class AdBase
	{
#pragma warning disable CS0067 // OnAdLeavingApplication: no viewer leaves the application here
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
#pragma warning restore CS0067
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		protected bool mLoaded;

		protected void Load()
		{
			Engine.Post(() =>
			{
				if (Engine.Reachability == NetworkReachability.NotReachable)
				{
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network not reachable" });
					return;
				}
				mLoaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded()
		{
			return mLoaded;
		}

		protected void Opened()
		{
			OnAdOpening?.Invoke(this, EventArgs.Empty);
		}

		protected void Closed()
		{
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : AdBase
	{
		public BannerView(string _adUnitId, AdSize _size, AdPosition _position)
		{
		}

		public void LoadAd(AdRequest _request)
		{
			Load();
		}

		public void Show()
		{
			Debug.Log("Banner ad shown");
		}

		public void Hide()
		{
			Debug.Log("Banner ad hidden");
		}

		public void Destroy()
		{
			Debug.Log("Banner ad removed");
		}
	}

	public class InterstitialAd : AdBase
	{
		public InterstitialAd(string _adUnitId)
		{
		}

		public void LoadAd(AdRequest _request)
		{
			Load();
		}

		/// <summary>
		/// Uses up the ad; on a later frame it opens and the viewer closes it.
		/// </summary>
		public void Show()
		{
			mLoaded = false;
			Engine.Post(() =>
			{
				Opened();
				Closed();
			});
		}

		public void Destroy()
		{
			mLoaded = false;
		}
	}

	/// <summary>
	/// The one rewarded video ad. Show opens it; the host plays the viewer with Close(watched).
	/// </summary>
	public class RewardBasedVideoAd : AdBase
	{
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		private static RewardBasedVideoAd mInstance;
		private bool mShowing;

		static RewardBasedVideoAd()
		{
			Engine.Cleared += () => mInstance = null;
		}

		public static RewardBasedVideoAd Instance
		{
			get
			{
				return mInstance ??= new RewardBasedVideoAd();
			}
		}

		public void LoadAd(AdRequest _request, string _adUnitId)
		{
			Load();
		}

		/// <summary>
		/// Uses up the ad; on a later frame it opens and starts playing.
		/// </summary>
		public void Show()
		{
			mLoaded = false;
			mShowing = true;
			Engine.Post(() =>
			{
				Opened();
				OnAdStarted?.Invoke(this, EventArgs.Empty);
			});
		}

		/// <summary>
		/// Host side: the viewer closes the shown video; on a later frame OnAdRewarded (when watched to the end), then
		/// OnAdClosed. False when no video is shown.
		/// </summary>
		public bool Close(bool _watched)
		{
			if (!mShowing)
			{
				return false;
			}
			mShowing = false;
			Engine.Post(() =>
			{
				if (_watched)
				{
					OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
				}
				Closed();
			});
			return true;
		}
	}
}
