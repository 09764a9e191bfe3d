/*
 * Runs the game's ads and rewarded videos as one persistent Unity object. The first instance to
 * reach Start keeps itself across scenes and destroys later copies. SDK setup waits for a
 * reachable network, and Update retries it each frame until then. AdMob supplies the banner, the
 * interstitials and one rewarded video, and Tapjoy supplies the rewarded video that PlayVideoAd
 * shows. Skip counters ration interstitials per game event, and a finished rewarded video grants
 * fixed points and starts a three-minute cooldown kept in PlayerPrefs, while SDK callbacks mute
 * music during ads and re-request content afterwards.
 */
using UnityEngine;
using System.Collections;
using System;
using TapjoyUnity;
using GoogleMobileAds.Api;

/// <summary>
/// 広告表示全般の管理
/// </summary>
public class AdManager : MonoBehaviour
{

	//広告による固定ポイント
	public const int POINT_VIDEO_AD = 100;

	//インスタンス
	private static AdManager instance;

	#region 動画広告データ

	private bool mMovieAdShowFlg;
	private MOVIE_AD_TYPE mMovieAdShowNo;

	private int mNowMovieCheckNo;
	private string PREF_NOW_MOVIE_AD_NO = "PREF_NOW_MOVIE_AD_NO";

	public delegate void TapjoyCallMethod(int _point);

	//tapjoy
	private bool mTapjoyConnected;
	/// <summary>
	/// Set true when a Tapjoy view reports it opened, and false when it closes or when a Tapjoy
	/// video completes.
	/// </summary>
	private bool mTapjoyViewIsShowing;
	/// <summary>
	/// Tapjoy placement used for rewarded video. It stays null until HandleConnectSuccess creates
	/// it, so ShowTapjoyDirectPlay must not run before a successful connect.
	/// </summary>
	private TapjoyUnity.TJPlacement mTapjoyDirectPlay;
	/// <summary>
	/// True only while the placement has content loaded. HandlePlacementRequestSuccess sets it, and
	/// it is cleared on request failure and on dismiss, when the next request starts.
	/// </summary>
	private bool mTapjoyDirectPlayReady;
	private bool mTapjoyGetPointReady;
	/// <summary>
	/// Set by HandleVideoComplete. HandleViewDidClose grants the reward only if it is still set,
	/// and each grant clears it.
	/// </summary>
	private bool mTapjoyVideoComplete;
	private TapjoyCallMethod mTapjoyCallMethod;
	private bool mTapjoyRewardPointRequestWait;
	/// <summary>
	/// Name passed to CreatePlacement and compared in the request callbacks, so responses for any
	/// other placement name do not change readiness.
	/// </summary>
	private string TAPJOY_PLACEMENT_NAME = "DirectPlay";


	//mopub広告ID
	public string MOPUB_BANNER_TOP_ID_ANDROID;
	public string MOPUB_BANNER_BOT_ID_ANDROID;

	public string MOPUB_FULLSCREEN_1_ID_ANDROID;
	public string MOPUB_FULLSCREEN_2_ID_ANDROID;

	public string MOPUB_MEDIUM_1_ID_ANDROID;
	public string MOPUB_MEDIUM_2_ID_ANDROID;

	public string MOPUB_VIDEO_ID_ANDROID;

	private string MOPUB_BANNER_TOP_ID;
	private string MOPUB_BANNER_BOT_ID;
	private string MOPUB_FULLSCREEN_1_ID;
	private string MOPUB_FULLSCREEN_2_ID;
	private string MOPUB_MEDIUM_1_ID;
	private string MOPUB_MEDIUM_2_ID;
	private string MOPUB_VIDEO_ID;

	private string[] mopubBannerAdUnits;
	private string[] mopubRectangleAdUnits;
	private string[] mopubFullScreenAdUnits;
	private string[] mopubMediumAdUnits;
	private string[] mopubVideoAdUnits;

	private bool isLoadedMoPubRectangle;
	private bool isLoadedMoPubRewardVideo;

	//admob広告ID
	public string ADMOB_APP_ID_IOS;
	/// <summary>
	/// Inspector-set AdMob IDs. SetId copies them into the private fields below, and those private
	/// fields are the ones the SDK calls read.
	/// </summary>
	public string ADMOB_BANNER_ID_IOS;
	public string ADMOB_INST_ID_IOS;
	public string ADMOB_VIDEO_ID_IOS;

	private string ADMOB_APP_ID;
	private string ADMOB_BANNER_ID;
	private string ADMOB_INST_ID;
	private string ADMOB_VIDEO_ID;

	/// <summary>
	/// Single banner reused across requests. AdMobRequestBanner creates it only while it is null,
	/// and NotAvailableAd destroys it and sets it back to null.
	/// </summary>
	private GoogleMobileAds.Api.BannerView adMobBannerView;
	/// <summary>
	/// Records whether Show was the last call, so ShowAdMobBanner and HideAdMobBanner skip repeated
	/// calls in the same direction.
	/// </summary>
	private bool isShowAdMobBannerView;
	/// <summary>
	/// Replaced with a fresh, loading instance after each close or load failure.
	/// </summary>
	private GoogleMobileAds.Api.InterstitialAd adMobInterstitialAd;

	private GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;
	/// <summary>
	/// Starts true and is set true again whenever a video opens. Only
	/// HandleRewardBasedVideoRewarded sets it false, and HandleRewardBasedVideoClosed grants points
	/// only when it is false.
	/// </summary>
	private bool skippedAdmobVideo = true;

	//インスタースキップ回数
	public int INST_LOAD_SKIP_NUM;
	/// <summary>
	/// Per-event thresholds: ShowAdMobInterstitial lets this many calls of an event pass without an
	/// ad before it tries to show one.
	/// </summary>
	public int INST_CLEAR_SKIP_NUM;
	public int INST_GAMEOVER_SKIP_NUM;
	public int INST_EDIT_CLEAR_SKIP_NUM;
	public int INST_EDIT_GAMEOVER_SKIP_NUM;
	//スキップ回数
	private int loadSkipNum;
	/// <summary>
	/// Running counts of skipped interstitial chances per event. ResetInterstitialSkipNum zeroes
	/// all five together.
	/// </summary>
	private int clearSkipNum;
	private int gameoverSkipNum;
	private int editClearSkipNum;
	private int editGameoverSkipNum;
	/// <summary>
	/// PlayerPrefs keys that each skip count is written to whenever it changes.
	/// </summary>
	private string LOAD_DEFINE_SKIP_AD			= "LOAD_DEFINE_SKIP_AD";
	private string CLEAR_DEFINE_SKIP_AD			= "CLEAR_DEFINE_SKIP_AD";
	private string GAMEOVER_DEFINE_SKIP_AD		= "GAMEOVER_DEFINE_SKIP_AD";
	private string EDIT_CLEAR_DEFINE_SKIP_AD	= "EDIT_CLEAR_DEFINE_SKIP_AD";
	private string EDIT_GAMEOVER_DEFINE_SKIP_AD	= "EDIT_GAMEOVER_DEFINE_SKIP_AD";



	//ダイアログ
	public GameObject mDialogObj;
	/// <summary>
	/// Backdrop shown and hidden together with mDialogObj by ShowDialog and _DialogClose.
	/// </summary>
	public GameObject mDialogBack;

	//動画広告をポイント配布を行うタイミングの問題でPrefectに保存
	private string MOVIE_AD_FLG = "MOVIE_AD_FLG";
	/// <summary>
	/// PlayerPrefs key holding DateTime.ToBinary of the last point-granting completion, stored as
	/// decimal text.
	/// </summary>
	private string MOVIE_AD_SAVE_TIME = "MOVIE_AD_SAVE_TIME";
	/// <summary>
	/// Cooldown in seconds between point-granting videos, checked in IsVideoAdsEffectively; 180 s
	/// is three minutes.
	/// </summary>
	private double MOVIE_TIME_SPAN = 180d;

	#endregion


	#region 公開メソッド


	/// <summary>
	/// インスタンスの取得
	/// </summary>
	public static AdManager Instance {
		get { 
			// Null until the first AdManager's Start has run Init.
			return instance;
		}
	}

	//表示できる状態か
	public static bool IsAvailablAdFlg {
		get { 
			// True only when the user has not switched ads off and InitAd has run for the current
			// system language. It reads instance, so an AdManager must already have started.
			return (gsAvailablAdFlg && instance.IsAdInit());
		}
	}


	//オンオフ状態（非表示中か非表示中じゃないか）
	public static readonly string PREF_AVAILABLE_AD = "PREF_SHOW_AD";

	public static bool gsAvailablAdFlg {
		get { 
			// A missing key defaults to 1, so ads stay on until NotAvailableAd stores 0.
			return (PlayerPrefs.GetInt (PREF_AVAILABLE_AD, 1) == 1);
		}
		set { 
			// Stored as 1 or 0 without an explicit PlayerPrefs.Save call.
			PlayerPrefs.SetInt (PREF_AVAILABLE_AD, (value ? 1 : 0));

		}
	}

	#endregion

	//各ディバイスの画面サイズ
	private static float mGameScreenWidth;
	/// <summary>
	/// Static screen size shared across scenes through the setters and getters below. Both values
	/// are 0 until set.
	/// </summary>
	private static float mGameScreenHeight;

	public static void SetGameScreenWidth(float _width)
	{
		mGameScreenWidth = _width;
	}

	public static float GetGameScreenWidth()
	{
		return mGameScreenWidth;
	}

	public static void SetGameScreenHeight(float _height)
	{
		mGameScreenHeight = _height;
	}

	public static float GetGameScreenHeight()
	{
		return mGameScreenHeight;
	}



	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake ()
	{


	}

	private void Start ()
	{
		// Setup runs here rather than in the empty Awake, so Instance is still null during the
		// Awake calls of the scene where the first AdManager starts.
		Init();
	}

	void Init()
	{
		// The first instance claims the singleton and survives scene loads. A second copy, for
		// example from a reloaded scene, destroys its own GameObject.
		if (null == instance) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			// Without a connection, ad setup is deferred to Update.
			if(IsNetwork())
			{
				InitAd ();
			}
		} else if(instance != this) {
			Destroy(gameObject);
		}

	}


	void InitAd()
	{
		// IDs are copied first because every SDK call below reads the private ID fields.
		SetId ();

		// The init flag is kept per language and IsAdInit reads the one for the current system
		// language. After a language change, Update calls InitAd again, and that call only sets
		// the second flag.
		if (IsEnglishLanguage ()) {
			mAdInitFlgEN	= true;			
		} else {
			mAdInitFlgJP 	= true;			

		}

		//tapjoy
		if (!mAdInitFlg)
		{

			// The mAdInitFlg guard limits every SDK subscription and first ad request to a single
			// run, even though InitAd can be called more than once.
			Tapjoy.OnConnectSuccess += HandleConnectSuccess;

			Tapjoy.OnConnectFailure += HandleConnectFailure;

			#region admob

			// Initialize the Google Mobile Ads SDK.
			MobileAds.Initialize(ADMOB_APP_ID);

			// Banner and interstitial load only while ads are switched on. The rewarded video
			// below loads either way, so rewards keep working after ads are turned off.
			if (gsAvailablAdFlg)
			{
				AdMobRequestBanner();
				AdMobRequestInterstitial();
			}

			//リワードビデオ
			rewardBasedVideo = RewardBasedVideoAd.Instance;

			// Called when an ad request has successfully loaded.
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			// Called when an ad request failed to load.
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			// Called when an ad is shown.
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			// Called when the ad starts to play.
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			// Called when the user should be rewarded for watching a video.
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			// Called when the ad is closed.
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			// Called when the ad click caused the user to leave the application.
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

			// Preloads the first rewarded video; HandleRewardBasedVideoClosed requests each next
			// one.
			RequestAdmobRewardedVideo();

			#endregion

			TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;

			TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;

			TJPlacement.OnContentReady += HandlePlacementContentReady;

			TJPlacement.OnContentShow += HandlePlacementContentShow;

			TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;

			TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;

			TJPlacement.OnRewardRequest += HandleOnRewardRequest;

			Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;

			Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;

			Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;

			Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;

			Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;

			Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;

			Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;

			Tapjoy.OnVideoStart += HandleVideoStart; 

			Tapjoy.OnVideoError += HandleVideoError;

			Tapjoy.OnVideoComplete += HandleVideoComplete;

			// Skip counters restart at zero on every first setup, overwriting the values stored in
			// PlayerPrefs.
			ResetInterstitialSkipNum ();

			// Set last so the block above runs once. OnDisable also uses it to decide whether
			// there is anything to unsubscribe.
			mAdInitFlg = true;
		}


	}


	//広告ID設定
	void SetId()
	{
		//admob
		ADMOB_APP_ID						= ADMOB_APP_ID_IOS;
		ADMOB_BANNER_ID						= ADMOB_BANNER_ID_IOS;
		ADMOB_INST_ID						= ADMOB_INST_ID_IOS;
		ADMOB_VIDEO_ID						= ADMOB_VIDEO_ID_IOS;
	}

	// Update is called once per frame
	void Update () {

		// IsAdInit stays false until InitAd has run for the current language, so this retries
		// setup each frame once the network is reachable.
		if (!IsAdInit () && IsNetwork())
		{
			//ネット接続がまだできてない、広告初期化がまだの場合
			InitAd ();
		}
	}

	void OnDisable()
	{
		// Unsubscribes and destroys only when InitAd attached the handlers.
		if (mAdInitFlg)
		{
			Debug.Log("C#: Disabling and removing Tapjoy Delegates");
			// remove syntax sugar delegates
			Tapjoy.OnConnectSuccess     -= HandleConnectSuccess;
			Tapjoy.OnConnectFailure     -= HandleConnectFailure;

			Tapjoy.OnConnectSuccess     -= HandleConnectSuccess;
			Tapjoy.OnConnectFailure     -= HandleConnectFailure;

			TJPlacement.OnRequestSuccess    -= HandlePlacementRequestSuccess;
			TJPlacement.OnRequestFailure    -= HandlePlacementRequestFailure;
			TJPlacement.OnContentReady      -= HandlePlacementContentReady;
			TJPlacement.OnContentShow       -= HandlePlacementContentShow;
			TJPlacement.OnPurchaseRequest   -= HandleOnPurchaseRequest;
			TJPlacement.OnRewardRequest     -= HandleOnRewardRequest;
			TJPlacement.OnContentDismiss    -= HandlePlacementContentDismiss;

			Tapjoy.OnAwardCurrencyResponse              -= HandleAwardCurrencyResponse;
			Tapjoy.OnAwardCurrencyResponseFailure       -= HandleAwardCurrencyResponseFailure;
			Tapjoy.OnSpendCurrencyResponse              -= HandleSpendCurrencyResponse;
			Tapjoy.OnSpendCurrencyResponseFailure       -= HandleSpendCurrencyResponseFailure;
			Tapjoy.OnGetCurrencyBalanceResponse         -= HandleGetCurrencyBalanceResponse;
			Tapjoy.OnGetCurrencyBalanceResponseFailure  -= HandleGetCurrencyBalanceResponseFailure;

			Tapjoy.OnEarnedCurrency     -= HandleEarnedCurrency;
			Tapjoy.OnVideoStart         -= HandleVideoStart;
			Tapjoy.OnVideoError         -= HandleVideoError;
			Tapjoy.OnVideoComplete      -= HandleVideoComplete;

			// Native banner and interstitial resources are released when the object is disabled.
			if (adMobBannerView != null)
			{
				adMobBannerView.Destroy ();
			}
			if (adMobInterstitialAd != null)
			{
				adMobInterstitialAd.Destroy ();
			}
		}
	}
	#region ゲーム終了用
	private void ExitGame()
	{
		// Closes the dialog first, then quits through _ExitGame, which waits one frame before
		// Application.Quit.
		SingletonCustom<Tk2dDialogManager>.Instance.DirectDialogClose();
		StartCoroutine(_ExitGame());
	}
	private IEnumerator _ExitGame()
	{
		yield return null;
		Application.Quit();
	}
	#endregion

	private bool IsAvailableAd()
	{
		// Gate used by the public show methods: SDK setup must be done for the current language
		// and the network must be reachable.
		return IsAdInit () && IsNetwork ();
	}

	private bool mAdInitFlgJP;
	private bool mAdInitFlgEN;

	public bool IsAdInit()
	{
		// Any system language other than Japanese counts as English here, so only Japanese reads
		// mAdInitFlgJP.
		if (IsEnglishLanguage ()) {
			return mAdInitFlgEN;
		} else {
			return mAdInitFlgJP;
		}
	}

	/// <summary>
	/// Set once at the end of the first InitAd. Unlike the language flags, it does not depend on
	/// the current language.
	/// </summary>
	private bool mAdInitFlg;

	private bool IsNetwork()
	{
		// Unity's reachability only reports whether a carrier or local network route exists, not
		// whether an ad server answers.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	#region 広告非表示化
	/// <summary>
	/// 表示する
	/// </summary>
	public void AvailableAd()
	{
		// Only stores the setting. The banner and interstitial are not recreated here, and InitAd
		// requests them only during its first run.
		gsAvailablAdFlg = true;
	}
	/// <summary>
	/// 非表示にする
	/// </summary>
	public void NotAvailableAd()
	{
		// Hiding runs before the setting flips to false, because ShowBanner does nothing once
		// gsAvailablAdFlg is false.
		ShowBanner(BANNER_POS.TOP, false);
		ShowBanner(BANNER_POS.BOTTOM, false);

		gsAvailablAdFlg = false;
		// The views are destroyed and nulled, so AdMobRequestBanner would build a new banner and
		// ShowAdMobInterstitial finds no interstitial to show.
		if (adMobBannerView != null)
		{
			adMobBannerView.Destroy ();
			adMobBannerView = null;
			isShowAdMobBannerView = false;
		}
		if (adMobInterstitialAd != null)
		{
			adMobInterstitialAd.Destroy ();
			adMobInterstitialAd = null;
		}
	}

	#endregion

	#region テキスト広告（予定）
	/// <summary>
	/// テキスト広告（未実装）
	/// </summary>
	public void ShowTextAd ()
	{
		if (IsAvailableAd() && gsAvailablAdFlg) {

		}
	}
	#endregion

	#region バナー広告

	/// <summary>
	/// バナー広告の表示非表示設定
	/// </summary>
	/// <param name="_pos"></param>
	/// <param name="_flg"></param>
	public void ShowBanner(BANNER_POS _pos, bool _flg)
	{
		// The position argument is not read: TOP and BOTTOM both act on the single AdMob banner
		// placed at the bottom of the screen.
		if (IsAvailableAd() && gsAvailablAdFlg) {

			if (_flg)
			{
				ShowAdMobBanner();
				
			}
			else
			{
				HideAdMobBanner();

			}
		}
	}


	#endregion

	#region イルミテーシャル広告
	/// <summary>
	/// イルミテーシャル広告のロード
	/// </summary>
	public void ShowInterstitial(MOVIE_AD_TYPE _type)
	{
		// Whether an ad actually appears is decided by the per-event skip counting in
		// ShowAdMobInterstitial.
		if (IsAvailableAd() && gsAvailablAdFlg)
		{
			ShowAdMobInterstitial (_type);
		}
	}


	#endregion

	#region 動画広告
	/// <summary>
	/// インタースキップ回数をリセット
	/// </summary>
	private void ResetInterstitialSkipNum()
	{
		loadSkipNum = 0;
		clearSkipNum = 0;
		gameoverSkipNum = 0;
		editClearSkipNum = 0;
		editGameoverSkipNum = 0;
		// Written to PlayerPrefs as well, so the stored counts match the zeroed fields.
		PlayerPrefs.SetInt (LOAD_DEFINE_SKIP_AD, loadSkipNum);
		PlayerPrefs.SetInt (CLEAR_DEFINE_SKIP_AD, clearSkipNum);
		PlayerPrefs.SetInt (GAMEOVER_DEFINE_SKIP_AD, gameoverSkipNum);
		PlayerPrefs.SetInt (EDIT_CLEAR_DEFINE_SKIP_AD, editClearSkipNum);
		PlayerPrefs.SetInt (EDIT_GAMEOVER_DEFINE_SKIP_AD, editGameoverSkipNum);
		Debug.Log ("インステリセット");
	}
	private bool mTopBannerInitFlg;
	private bool mBottomBannerInitFlg;

	/// <summary>
	/// Requested rectangle visibility per position. ShowRectangle records it and returns it.
	/// </summary>
	private bool mRectangleShowFlgTop;
	private bool mRectangleShowFlgBottom;



	/// <summary>
	/// レクトングル広告の表示非表示設定
	/// </summary>
	/// <param name="_pos"></param>
	/// <param name="_flg"></param>
	public bool ShowRectangle(BANNER_POS _pos, bool _flg = true, bool _decisionFlg = false)
	{
		if (IsAvailableAd() && gsAvailablAdFlg) {
			#region 変更あった場合のみ通す
			// If the requested value equals the stored one, the method returns early without
			// changing anything.
			switch (_pos)
			{
			case BANNER_POS.TOP:
				if (mRectangleShowFlgTop == _flg)
				{
					return mRectangleShowFlgTop;
				}
				break;
			case BANNER_POS.BOTTOM:
				if (mRectangleShowFlgBottom == _flg)
				{
					return mRectangleShowFlgBottom;
				}
				break;
			default:
				break;
			}
			#endregion

			#region 値セットと処理
			switch (_pos)
			{
			case BANNER_POS.TOP:
				mRectangleShowFlgTop = _flg;
				break;
			case BANNER_POS.BOTTOM:
				mRectangleShowFlgBottom = _flg;
				break;
			default:
				break;
			}
			#endregion


			#region 戻り値
			// For TOP or BOTTOM the result is _flg itself; for example, ShowRectangle(BOTTOM,
			// false) returns false. MAX falls through to false, and _decisionFlg is not read.
			switch (_pos)
			{
			case BANNER_POS.TOP:
				return mRectangleShowFlgTop;
			case BANNER_POS.BOTTOM:
				return mRectangleShowFlgBottom;
			default:
				break;
			}
			#endregion
		}
		// Also reached when ads are unavailable or switched off, and then neither flag changes.
		return false;
	}


	/// <summary>
	/// 動画広告が既定時間内にすでに再生されているか確認
	/// </summary>
	/// <returns></returns>
	public bool IsVideoAdsEffectively()
	{
		//ここでいつの時間に見たか確認
		if (PlayerPrefs.GetInt (MOVIE_AD_FLG) == 1)
		{
			// CompleteVideoAd wrote the saved time as a ToBinary value in decimal text, so it is
			// parsed back to long before FromBinary.
			DateTime dt = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString (MOVIE_AD_SAVE_TIME)));

			// Example: completed at time t, a check at t plus 120 s gives false; a check at t plus
			// 180 s passes, clears the flag and returns true.
			if ((DateTime.Now - dt).TotalSeconds >= MOVIE_TIME_SPAN)
			{
				//3分おきに見れるように
				PlayerPrefs.SetInt (MOVIE_AD_FLG, 0);
				// Clearing the flag makes later calls return true without reading the time, until
				// the next point-granting completion sets it again.
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		}
		// With no completion on record, a point-granting video is allowed.
		return true;
	}
	#endregion

	#region 動画広告
	/// <summary>
	/// 動画広告が見れるかどうか
	/// </summary>
	/// <returns></returns>
	public bool IsCanPlayVideoAd(bool _isGetPoint = true)
	{
		bool isVideoReady = false;

		//データから再生実績ないかチェック
		bool isEffectively = true;
		// With _isGetPoint false the cooldown check is skipped, so a video that grants no points
		// can still be offered within the three minutes.
		if (_isGetPoint) {
			isEffectively = IsVideoAdsEffectively ();
		}

		//動画が再生できるかチェック
		isVideoReady = IsCanPlayTapjoyRewardedVideo();
		// IsVideoAdsEffectively has already run by this point, so its flag reset happens even when
		// no video is ready. Only Tapjoy readiness is checked; the AdMob rewarded video is not
		// consulted.
		return IsAvailableAd() && isEffectively && isVideoReady;
	}

	/// <summary>
	/// Read by CompleteVideoAd to decide whether to grant points; each PlayVideoAd call sets it.
	/// </summary>
	private bool isNoPointVideoAd = false;

	public delegate void CompleteVideoAdCallMethod();
	/// <summary>
	/// Kept after it runs, so a later completion from either SDK calls the most recent callback
	/// again unless PlayVideoAd has replaced it.
	/// </summary>
	CompleteVideoAdCallMethod mCompleteVideoAdCallMethod;
	/// <summary>
	/// 動画広告を見る
	/// </summary>
	/// <param name="_callBack"></param>
	public void PlayVideoAd(CompleteVideoAdCallMethod _callBack = null, bool _isNoPoint = false)
	{
		// The callback and point mode are stored before showing, because completion arrives later
		// through SDK callbacks.
		mCompleteVideoAdCallMethod = _callBack;
		isNoPointVideoAd = _isNoPoint;
		if (IsCanPlayTapjoyRewardedVideo ())
		{
			// Reached only when the SDK is connected and content is ready, which also means
			// mTapjoyDirectPlay exists.
			ShowTapjoyDirectPlay ();
		}
		else
		{
			//ダイアログ表示
			ShowDialog ();
		}
	}

	/// <summary>
	/// 動画再生終了情報
	/// </summary>
	public void CompleteVideoAd()
	{
		// Points are added and the cooldown start is stored together, then saved at once so the
		// cooldown survives a restart.
		if (!isNoPointVideoAd) {
			Debug.Log ("動画視聴完了：固定ポイント付与");
			GameSaveData.AddGamePoint (POINT_VIDEO_AD);
			//ここでいつの時間に見たか保存
			PlayerPrefs.SetInt (MOVIE_AD_FLG, 1);
			DateTime dt = DateTime.Now;
			PlayerPrefs.SetString (MOVIE_AD_SAVE_TIME, dt.ToBinary().ToString());
			PlayerPrefs.Save ();

		} else {
			Debug.Log ("動画視聴完了：固定ポイント付与なし");
		}


		// The callback runs in both modes, after any points have been added.
		if (mCompleteVideoAdCallMethod != null)
		{
			mCompleteVideoAdCallMethod ();
		}

	}

	/// <summary>
	/// 動画広告再生
	/// </summary>
	/// <returns></returns>
	private IEnumerator _PlayVideoAd()
	{
		// Completes a video after a fixed one-second wait, without involving either ad SDK.
		yield return new WaitForSeconds (1f);
		CompleteVideoAd ();
	}
		
	#region ダイアログ関係
	/// <summary>
	/// ダイアログ表示
	/// </summary>
	public void ShowDialog()
	{
		// PlayVideoAd shows this dialog when no Tapjoy video is ready.
		mDialogObj.SetActive (true);
		mDialogBack.SetActive (true);
	}

	public void ClickDialog()
	{
		StartCoroutine (_DialogClose ());
	}

	private IEnumerator _DialogClose()
	{
		// Waits half a second, then hides both dialog objects.
		yield return new WaitForSeconds (0.5f);
		mDialogObj.SetActive (false);
		mDialogBack.SetActive (false);
	}
	#endregion
	#endregion

	#region tapjoy

	public bool IsCanPlayTapjoyRewardedVideo()
	{
		// Both must hold: the SDK has connected and the placement's content has loaded.
		return mTapjoyConnected && mTapjoyDirectPlayReady;
	}

	public void ShowTapjoyDirectPlay()
	{
		// Dereferences the placement, which is null before HandleConnectSuccess has created it;
		// PlayVideoAd checks IsCanPlayTapjoyRewardedVideo first.
		mTapjoyDirectPlay.ShowContent ();
	}

	public void HandleConnectSuccess ()
	{
		Debug.Log ("C#: Handle Connect Success");
		mTapjoyConnected = true;

		// C# instantiates the new TJ placements.
		if (mTapjoyDirectPlay == null)
		{
			// The placement is created once; later connect successes keep the existing one.
			mTapjoyDirectPlay = TJPlacement.CreatePlacement (TAPJOY_PLACEMENT_NAME);
			if (mTapjoyDirectPlay != null)
			{
				// Loading starts right away, and readiness is reported later to
				// HandlePlacementRequestSuccess.
				mTapjoyDirectPlay.RequestContent ();
			}
		}
	}

	public void HandleConnectFailure ()
	{
		Debug.Log ("C#: Handle Connect Failure");
		// Each failure starts a new connection attempt at once.
		Tapjoy.Connect ();
	}

	public void HandleViewWillOpen (int viewType)
	{
		Debug.Log ("C#: HandleViewWillOpen, viewType: " + viewType);
		// Music is muted while a Tapjoy view is open and restored in HandleViewDidClose.
		SingletonCustom<AudioManager>.Instance.SetBgmVolume (0f);
	}

	public void HandleViewDidOpen (int viewType)
	{
		Debug.Log ("C#: HandleViewDidOpen, viewType: " + viewType);
		mTapjoyViewIsShowing = true;
	}

	public void HandleViewWillClose (int viewType)
	{
		Debug.Log ("C#: HandleViewWillClose, viewType: " + viewType);
	}

	public void HandleViewDidClose (int viewType)
	{
		Debug.Log ("C#: HandleViewDidClose, viewType: " + viewType);
		mTapjoyViewIsShowing = false;
		SingletonCustom<AudioManager>.Instance.SetBgmVolume (1f);
		// Grants the reward at close only if a completion is still pending. HandleVideoComplete
		// clears the flag right after its own grant.
		if (mTapjoyVideoComplete)
		{

			CompleteVideoAd ();
			mTapjoyVideoComplete = false;
		}

	}

	public void HandlePlacementRequestSuccess (TJPlacement placement)
	{
		// Both conditions must hold, so a response for another placement, or one without content,
		// leaves readiness unchanged.
		if (placement.IsContentAvailable () && placement.GetName () == TAPJOY_PLACEMENT_NAME)
		{
			Debug.Log ("C#: Content available for " + placement.GetName ());
			mTapjoyDirectPlayReady	= true;
		} else
		{
			Debug.Log ("C#: No content available for " + placement.GetName ());
		}
	}

	public void HandlePlacementRequestFailure (TJPlacement placement, string error)
	{
		Debug.Log ("C#: HandlePlacementRequestFailure");
		Debug.Log ("C#: Request for " + placement.GetName () + " has failed because: " + error);

		// Requests content again at once and marks the placement not ready until a success
		// arrives.
		if (placement.GetName () == TAPJOY_PLACEMENT_NAME)
		{
			Debug.Log ("C#: Request again for " + placement.GetName ());
			mTapjoyDirectPlay.RequestContent ();
			mTapjoyDirectPlayReady	= false;
		}
	}

	public void HandlePlacementContentReady (TJPlacement placement)
	{
		Debug.Log ("C#: HandlePlacementContentReady");
		if (placement.IsContentAvailable ())
		{
		} else
		{
			Debug.Log ("C#: no content");
		}
	}

	public void HandlePlacementContentShow (TJPlacement placement)
	{
		Debug.Log ("C#: HandlePlacementContentShow");
	}

	public void HandlePlacementContentDismiss (TJPlacement placement)
	{
		Debug.Log ("C#: HandlePlacementContentDismiss");
		// A shown video is used up, so readiness drops and the next video is requested right away.
		mTapjoyDirectPlayReady = false;
		mTapjoyDirectPlay.RequestContent ();
	}

	private void HandleOnPurchaseRequest (TJPlacement placement, TJActionRequest request, string productId)
	{
		Debug.Log ("C#: HandleOnPurchaseRequest");
		// The action is acknowledged without granting any item here.
		request.Completed ();
	}

	private void HandleOnRewardRequest (TJPlacement placement, TJActionRequest request, string itemId, int quantity)
	{
		Debug.Log ("C#: HandleOnRewardRequest");
		request.Completed ();
	}

	public void HandleAwardCurrencyResponse (string currencyName, int balance)
	{
		Debug.Log ("C#: HandleAwardCurrencySucceeded: currencyName: " + currencyName + ", balance: " + balance);
	}

	public void HandleAwardCurrencyResponseFailure (string error)
	{
		Debug.Log ("C#: HandleAwardCurrencyResponseFailure: " + error);
	}

	public void HandleGetCurrencyBalanceResponse (string currencyName, int balance)
	{
		Debug.Log ("C#: HandleGetCurrencyBalanceResponse: currencyName: " + currencyName + ", balance: " + balance);

		if (!mTapjoyConnected)
		{
			return;
		}
		// While connected, only a zero or negative balance sets the point state ready.
		if (balance <= 0)
		{
			mTapjoyGetPointReady = true;
		}
	}

	public void HandleGetCurrencyBalanceResponseFailure (string error)
	{
		Debug.Log ("C#: HandleGetCurrencyBalanceResponseFailure: " + error);
		mTapjoyGetPointReady = true;
	}

	public void HandleSpendCurrencyResponse (string currencyName, int balance)
	{
		Debug.Log ("C#: HandleSpendCurrencyResponse: currencyName: " + currencyName + ", balance: " + balance);

		mTapjoyGetPointReady = true;
		mTapjoyRewardPointRequestWait = false;
	}

	public void HandleSpendCurrencyResponseFailure (string error)
	{
		Debug.Log ("C#: HandleSpendCurrencyResponseFailure: " + error);
		mTapjoyGetPointReady = true;
	}

	public void HandleEarnedCurrency (string currencyName, int amount)
	{
		Debug.Log ("C#: HandleEarnedCurrency: currencyName: " + currencyName + ", amount: " + amount);
	}

	public void HandleVideoStart ()
	{
		Debug.Log ("C#: HandleVideoStarted");
		// Mutes music for the video; HandleVideoError and HandleVideoComplete restore it.
		SingletonCustom<AudioManager>.Instance.SetBgmVolume (0f);
	}

	public void HandleVideoError (string status)
	{
		Debug.Log ("C#: HandleVideoError, status: " + status);


		SingletonCustom<AudioManager>.Instance.SetBgmVolume (1f);
	}

	public void HandleVideoComplete ()
	{
		Debug.Log ("C#: HandleVideoComplete");
		// The flag is set and checked in the same method, so the grant runs here on every
		// completion and the flag is cleared afterwards.
		mTapjoyVideoComplete = true;
		SingletonCustom<AudioManager>.Instance.SetBgmVolume (1f);
		mTapjoyViewIsShowing = false;
		if (mTapjoyVideoComplete)
		{
			CompleteVideoAd ();
			mTapjoyVideoComplete = false;
		}
	}

	#endregion

	#region admob
	/// <summary>
	/// バナーリクエスト
	/// </summary>
	public void AdMobRequestBanner()
	{
		// Create a 320x50 banner at the bottom of the screen.
		if (adMobBannerView == null)
		{
			// An existing view is reused, so a repeated request reloads the same banner instead of
			// creating another.
			adMobBannerView = new BannerView(ADMOB_BANNER_ID, AdSize.Banner, AdPosition.Bottom);
		}

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

	
		// Load the banner with the request.
		adMobBannerView.LoadAd(request);

		// Called when an ad request has successfully loaded.
		adMobBannerView.OnAdLoaded += HandleAdMobOnAdLoaded;
		// Called when an ad request failed to load.
		adMobBannerView.OnAdFailedToLoad += HandleAdMobOnAdFailedToLoad;
		// Called when an ad is clicked.
		adMobBannerView.OnAdOpening += HandleAdMobOnAdOpened;
		// Called when the user returned from the app after an ad click.
		adMobBannerView.OnAdClosed += HandleAdMobOnAdClosed;
		// Called when the ad click caused the user to leave the application.
		adMobBannerView.OnAdLeavingApplication += HandleAdMobOnAdLeavingApplication;
	}
	public void ShowAdMobBanner()
	{
		// Show is skipped while the banner is already marked as shown.
		if (adMobBannerView != null && isShowAdMobBannerView == false)
		{
			adMobBannerView.Show ();
			isShowAdMobBannerView = true;
		}
	}

	public void HideAdMobBanner()
	{
		if (adMobBannerView != null && isShowAdMobBannerView == true)
		{
			adMobBannerView.Hide ();
			isShowAdMobBannerView = false;
			// After hiding, a new ad is loaded into the same view so fresh content is ready for
			// the next show.
			AdMobRequestBanner ();
		}
	}
	// バナー広告読み込み時
	public void HandleAdMobOnAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdMobOnAdOpened event received");
	}

	// バナー広告が読み込めなかった時
	public void HandleAdMobOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleAdMobOnAdFailedToLoad event received with message: " + args.Message);
	}

	// バナー広告開いた時
	public void HandleAdMobOnAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdMobOnAdOpened event received");
	}

	// バナー広告閉じた時
	public void HandleAdMobOnAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdMobOnAdClosed event received");
	}

	// バナー広告では使用しない
	public void HandleAdMobOnAdLeavingApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeavingApplication event received");
	}

  	/// <summary>
  	/// インステリ読み込み
  	/// </summary>
  	private void AdMobRequestInterstitial()
  	{
  		// Initialize an InterstitialAd.
  		adMobInterstitialAd = new InterstitialAd(ADMOB_INST_ID);

  		// Create an empty ad request.
  		AdRequest request = new AdRequest.Builder().Build();

  		// Load the interstitial with the request.
  		adMobInterstitialAd.LoadAd(request);

  		// Called when an ad request has successfully loaded.
  		adMobInterstitialAd.OnAdLoaded += HandleAdMobOnInterstitialLoaded;
  		// Called when an ad request failed to load.
  		adMobInterstitialAd.OnAdFailedToLoad += HandleAdMobOnInterstitialFailedToLoad;
  		// Called when an ad is shown.
  		adMobInterstitialAd.OnAdOpening += HandleAdMobOnInterstitialOpened;
  		// Called when the ad is closed.
  		adMobInterstitialAd.OnAdClosed += HandleAdMobOnInterstitialClosed;
  		// Called when the ad click caused the user to leave the application.
  		adMobInterstitialAd.OnAdLeavingApplication += HandleAdMobOnInterstitialLeavingApplication;
  	}

 	/// <summary>
  	/// インステリ表示
  	/// </summary>
  	public void ShowAdMobInterstitial(MOVIE_AD_TYPE _type)
	{
		// Each event type has its own counter and threshold, but a shown ad resets all five
		// counters. Example with INST_CLEAR_SKIP_NUM at 2: the first two CLEAR calls raise
		// clearSkipNum to 1 and then 2, and the third call sees 2 >= 2 and shows the ad if it is
		// loaded. A threshold of 0 tries to show on every call.
		switch (_type)
		{
		case MOVIE_AD_TYPE.LOAD:
			if (loadSkipNum >= INST_LOAD_SKIP_NUM)
			{
				// If the threshold is met but no ad has loaded, the counter stays where it is, so
				// the next call tries again.
				if (adMobInterstitialAd != null && adMobInterstitialAd.IsLoaded())
				{
					adMobInterstitialAd.Show();
					// Resetting every counter means an ad after any event restarts the spacing for
					// all events.
					ResetInterstitialSkipNum ();
				}
			}
			else
			{
				Debug.Log ("ロードインステ " + loadSkipNum);
				loadSkipNum++;
				PlayerPrefs.SetInt (LOAD_DEFINE_SKIP_AD, loadSkipNum);
			}
			break;
		case MOVIE_AD_TYPE.CLEAR:
			if (clearSkipNum >= INST_CLEAR_SKIP_NUM)
			{
				if (adMobInterstitialAd != null && adMobInterstitialAd.IsLoaded())
				{
					adMobInterstitialAd.Show();
					ResetInterstitialSkipNum ();
				}
			}
			else
			{
				Debug.Log ("クリアインステ " + clearSkipNum);
				clearSkipNum++;
				PlayerPrefs.SetInt (CLEAR_DEFINE_SKIP_AD, clearSkipNum);
			}
			break;
		case MOVIE_AD_TYPE.GAMEOVER:
			if (gameoverSkipNum >= INST_GAMEOVER_SKIP_NUM)
			{
				if (adMobInterstitialAd != null && adMobInterstitialAd.IsLoaded())
				{
					adMobInterstitialAd.Show();
					ResetInterstitialSkipNum ();
				}
			}
			else
			{
				Debug.Log ("ゲームオーバーインステ " + gameoverSkipNum);
				gameoverSkipNum++;
				PlayerPrefs.SetInt (GAMEOVER_DEFINE_SKIP_AD, gameoverSkipNum);
			}
			break;
		case MOVIE_AD_TYPE.EDIT_CLEAR:
			if (editClearSkipNum >= INST_EDIT_CLEAR_SKIP_NUM)
			{
				if (adMobInterstitialAd != null && adMobInterstitialAd.IsLoaded())
				{
					adMobInterstitialAd.Show();
					ResetInterstitialSkipNum ();
				}
			}
			else
			{
				Debug.Log ("作るモードクリアインステ " + editClearSkipNum);
				editClearSkipNum++;
				PlayerPrefs.SetInt (EDIT_CLEAR_DEFINE_SKIP_AD, editClearSkipNum);
			}

			break;

		case MOVIE_AD_TYPE.EDIT_GAMEOVER:
			if (editGameoverSkipNum >= INST_EDIT_GAMEOVER_SKIP_NUM)
			{
				if (adMobInterstitialAd != null && adMobInterstitialAd.IsLoaded())
				{
					adMobInterstitialAd.Show();
					ResetInterstitialSkipNum ();
				}
			}
			else
			{
				Debug.Log ("作るモードゲームオーバーインステ " + editGameoverSkipNum);
				editGameoverSkipNum++;
				PlayerPrefs.SetInt (EDIT_GAMEOVER_DEFINE_SKIP_AD, editGameoverSkipNum);
			}
			break;
		default:
			break;
		}



	}

   	public void HandleAdMobOnInterstitialLoaded(object sender, EventArgs args)
   	{
   		MonoBehaviour.print("HandleAdMobOnInterstitialLoaded event received");
  	}

  	public void HandleAdMobOnInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
  	{
  		MonoBehaviour.print("HandleAdMobOnInterstitialFailedToLoad event received with message:" + args.Message);

  		// A failed interstitial is discarded and a new one is requested at once.
  		if (adMobInterstitialAd != null)
  		{
  			adMobInterstitialAd.Destroy();
  			adMobInterstitialAd = null;
  		}

  		AdMobRequestInterstitial();
  	}

  	public void HandleAdMobOnInterstitialOpened(object sender, EventArgs args)
  	{
  		MonoBehaviour.print("HandleAdMobOnInterstitialOpened event received");
		// Music is muted while the interstitial is open; HandleAdMobOnInterstitialClosed restores
		// it.
		SingletonCustom<AudioManager>.Instance.SetBgmVolume (0f);
  	}

  
	public void HandleAdMobOnInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdMobOnInterstitialClosed event received");

		// The closed interstitial is destroyed and replaced with a freshly loading one for the
		// next show.
		if (adMobInterstitialAd != null)
		{
			adMobInterstitialAd.Destroy();
			adMobInterstitialAd = null;
		}

		AdMobRequestInterstitial();


		SingletonCustom<AudioManager>.Instance.SetBgmVolume (1f);
	}

	private void HandleAdMobOnInterstitialLeavingApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdMobOnInterstitialLeavingApplication event received");
	}

	/// <summary>
	/// Loads the next rewarded video into the shared RewardBasedVideoAd instance, using the ID
	/// copied by SetId.
	/// </summary>
	private void RequestAdmobRewardedVideo()
	{
		// create our request used to load the ad.
		AdRequest request = new AdRequest.Builder ().Build ();

		// load the rewarded video ad with our request

		rewardBasedVideo.LoadAd(request, ADMOB_VIDEO_ID);
	}

	public void PlayAdmobRewardedVideo()
	{
		// Does nothing when no video is loaded, and the caller gets no signal.
		if (IsCanPlayAdmobRewardedVideo ())
		{
			rewardBasedVideo.Show ();
		}
	}

	public bool IsCanPlayAdmobRewardedVideo()
	{
		return rewardBasedVideo.IsLoaded ();
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print ("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
		// Reset on each opening, so a reward from an earlier video cannot carry over to this one.
		skippedAdmobVideo = true;
		SingletonCustom<AudioManager>.Instance.SetBgmVolume (0f);
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
		SingletonCustom<AudioManager>.Instance.SetBgmVolume (0f);
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");

		// skippedAdmobVideo is set true on open and cleared only by OnAdRewarded, so closing a
		// video before the reward event grants nothing.
		if (!skippedAdmobVideo) {
			CompleteVideoAd ();
		}
		//ビデオを閉じたので再リクエストする
		RequestAdmobRewardedVideo ();

		SingletonCustom<AudioManager>.Instance.SetBgmVolume (1f);
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoRewarded event received for " + args.Amount.ToString() + " " + args.Type);
		// Marks the video as watched through; the grant itself waits for the close event.
		skippedAdmobVideo = false;
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}
	#endregion

	#region Social
	public void ShowShare (string _title, string _text)
	{
		Debug.Log ("Show");
		// Opens the Android share sheet with the given title and text.
		AndroidSocialGate.StartShareIntent (_title, _text, string.Empty);
	}
	public void ShowShareLine (string _text)
	{
		// The text is URL-encoded as UTF-8 before it is appended to the LINE share address.
		Application.OpenURL ("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL (_text, System.Text.Encoding.UTF8));
	}
	public void ShowShareTwitter (string _text)
	{
		// The hashtag is appended before encoding, so it is escaped along with the message.
		Application.OpenURL ("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL (_text + " #消しゴム落とし"));
	}
	#endregion

	#region 評価
	public void ShowReviewDialog()
	{
		ShowReview ();
	}


	private void ShowReview ()
	{

		string text;
		// The wording follows Define.IsEnglishLanguage, not this class's own IsEnglishLanguage.
		if (Define.IsEnglishLanguage()) {
			text = "If you enjoy playing DropEraser," + Environment.NewLine + "please take a moment to rate the app. Thank you for your support!" + Environment.NewLine + "I present 3000P in a review!";
		} else {
			text = "大型アップデート記念！！" + Environment.NewLine 
				+ Environment.NewLine 
				+ "消しゴム落としをプレイしていただきありがとうございます！" + Environment.NewLine 
				+ "もしよろしければこのアプリの評価をお願いします！" + Environment.NewLine
				+ "今ならレビューで3000Pをプレゼント！";
		}
		if (Define.IsEnglishLanguage ())
		{
			// The three button labels are set before the dialog is shown.
			DialogManager.Instance.SetLabel ("Rate Now", "No, Thanks", "Close");
		} else
		{
			DialogManager.Instance.SetLabel ("今すぐ評価！", "評価しない", "Close");
		}
		DialogManager.Instance.ShowDialog (text);
	}
	#endregion


	public bool IsEnglishLanguage()
	{
		string language = Application.systemLanguage.ToString();

		// Compares the enum name: SystemLanguage.French gives "French", for example, and counts as
		// English.
		if (language == "Japanese") {
			return false;
		} else {
			return true;
		}
	}

	private bool IsVerticallyLongAspectRatio(float width, float height)
	{
		float screen_width = 0;
		float screen_height = 0;

		Debug.Log ("screen_width : "+screen_width);
		Debug.Log ("screen_height : "+screen_height);

		// The result is derived from fields set to 0 just above, so screenAspect is 0/0 (NaN) and the
		// comparison with 0.90 is false; as written this returns false for any width and height.
		float aspect = width / height;
		float screenAspect = screen_width / screen_height;
		float ratio = screenAspect / aspect;
		if (ratio <= 0.90f)
		{
			return true;
		}
		return false;
	}

	private static int getDensitySize (int size)
	{
		// Returns 0 for any size.
		return 0;
	}


	public bool IsiPhoneX()
	{
		// Returns false on every device.
		return false;

	}


	//何に対して広告フラグを立てているか管理用
	public enum MOVIE_AD_TYPE
	{
		/// <summary>
		/// Event kinds for interstitial skip counting. MAX is a count rather than an event and
		/// falls to the default branch in ShowAdMobInterstitial.
		/// </summary>
		LOAD		= 0,
		CLEAR		,
		GAMEOVER		,
		EDIT_CLEAR	,
		EDIT_GAMEOVER	,
		MAX			,
	}

	//バナーポジション
	public enum BANNER_POS
	{
		/// <summary>
		/// MAX marks the count of positions; ShowRectangle returns false for it.
		/// </summary>
		TOP			= 0,
		BOTTOM		,
		MAX			,
	}
}
