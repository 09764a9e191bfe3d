// Stand-in for the video-ad network SDK's C# interface (namespace TapjoyUnity), written from the game's AdManager:
// only what it calls and subscribes. No network: a connection succeeds while Engine.Reachability is reachable,
// a requested placement has a video ready, a shown video is watched to the end. Every answer arrives through
// Engine.Post on a later frame; Engine.Cleared drops the subscribed handlers.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	/// <summary>
	/// The SDK's entry point: the connection and its currency and video events.
	/// </summary>
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess, OnConnectFailure, OnVideoStart, OnVideoComplete;
		public static event Action<string> OnAwardCurrencyResponseFailure, OnSpendCurrencyResponseFailure,
			OnGetCurrencyBalanceResponseFailure, OnVideoError;
		public static event Action<string, int> OnAwardCurrencyResponse, OnSpendCurrencyResponse,
			OnGetCurrencyBalanceResponse, OnEarnedCurrency;

		static Tapjoy()
		{
			Engine.Cleared += () =>
			{
				OnConnectSuccess = OnConnectFailure = OnVideoStart = OnVideoComplete = null;
				OnAwardCurrencyResponseFailure = OnSpendCurrencyResponseFailure = OnGetCurrencyBalanceResponseFailure = OnVideoError = null;
				OnAwardCurrencyResponse = OnSpendCurrencyResponse = OnGetCurrencyBalanceResponse = OnEarnedCurrency = null;
			};
		}

		/// <summary>
		/// Answers on a later frame: OnConnectSuccess while the network is reachable, else OnConnectFailure.
		/// </summary>
		public static void Connect()
		{
			Engine.Post(() => (Engine.Reachability != NetworkReachability.NotReachable ? OnConnectSuccess : OnConnectFailure)?.Invoke());
		}

		internal static void PlayVideo()
		{
			OnVideoStart?.Invoke();
			OnVideoComplete?.Invoke();
		}
	}

	/// <summary>
	/// A named place that shows the network's content (here a rewarded video).
	/// </summary>
	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess, OnContentReady, OnContentShow, OnContentDismiss;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

		private string mName;
		private bool mContentAvailable;

		static TJPlacement()
		{
			Engine.Cleared += () =>
			{
				OnRequestSuccess = OnContentReady = OnContentShow = OnContentDismiss = null;
				OnRequestFailure = null;
				OnPurchaseRequest = null;
				OnRewardRequest = null;
			};
		}

		public static TJPlacement CreatePlacement(string _name)
		{
			return new TJPlacement { mName = _name };
		}

		/// <summary>
		/// Answers on a later frame: content ready and OnRequestSuccess, or OnRequestFailure while the network is
		/// not reachable.
		/// </summary>
		public void RequestContent()
		{
			Engine.Post(() =>
			{
				if (Engine.Reachability == NetworkReachability.NotReachable)
				{
					OnRequestFailure?.Invoke(this, "Network not reachable");
					return;
				}
				mContentAvailable = true;
				OnRequestSuccess?.Invoke(this);
			});
		}

		public bool IsContentAvailable()
		{
			return mContentAvailable;
		}

		public string GetName()
		{
			return mName;
		}

		/// <summary>
		/// Uses up the content; on a later frame it shows, its video plays to the end and it is dismissed.
		/// </summary>
		public void ShowContent()
		{
			mContentAvailable = false;
			Engine.Post(() =>
			{
				OnContentShow?.Invoke(this);
				Tapjoy.PlayVideo();
				OnContentDismiss?.Invoke(this);
			});
		}
	}

	/// <summary>
	/// A request the content makes of the game, which reports it done.
	/// </summary>
	public class TJActionRequest
	{
		public void Completed()
		{
		}
	}
}
