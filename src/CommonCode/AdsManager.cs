/*
 * Wraps the mobile ads SDK in one persistent Unity object that loads a bottom banner,
 * interstitials keyed by ad unit id, and the SDK's shared rewarded video, and reloads each one
 * after a failure or a close. Callers register ids first, then check readiness before asking for a
 * show. A show stores the caller's finish or fail callback in a public field. The SDK handlers
 * later call onAdsFinish or onAdsFail, which only set flags, and Update runs the stored callback
 * on a following frame. Failed loads retry every six seconds through coroutines, which are started
 * from a queue that Update drains.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace CommonCode
{
	public class AdsManager : MonoBehaviour
	{
		/// <summary>
		/// Filled by the static constructor the first time the type is used, so callers can read it
		/// without creating anything themselves.
		/// </summary>
		public static AdsManager instance;
		public const string TAG = "AdsManager ";

		/// <summary>
		/// Creates the host object and marks it DontDestroyOnLoad, so ad state and pending
		/// callbacks survive scene changes.
		/// </summary>
		static AdsManager()
		{
			GameObject go = new GameObject("AdsManager");
			instance = go.AddComponent<AdsManager>();
			DontDestroyOnLoad(go);
		}

		/// <summary>
		/// One InterstitialAd per ad unit id. After a close or a failed load, the entry is replaced
		/// by a new object rather than reloaded.
		/// </summary>
		private Dictionary<string, InterstitialAd> interstitials = new Dictionary<string, InterstitialAd>();
		/// <summary>
		/// Belongs to the current show request. Each interstitialAds or rewardedVideo call
		/// overwrites it, and Update clears it when it runs, so only the latest request is
		/// notified.
		/// </summary>
		public Action onAdsFinishDelegate;
		public Action onAdsFailDelegate;
		private bool isBannerLoaded = false;
		/// <summary>
		/// Set by the rewarded event and read 0.25 s after close to choose between finish and fail.
		/// Each rewardedVideo call resets it.
		/// </summary>
		private bool needRewardWhenVideoClose = false;

		private BannerView bannerView;
		private string bannerID;
		/// <summary>
		/// Last visibility requested. The load handler applies it, so a request made before the
		/// banner loads still takes effect.
		/// </summary>
		private bool bannerVisiable = false;

		/// <summary>
		/// Raised by onAdsFinish and onAdsFail and consumed by Update. Raising one twice before the
		/// next frame still gives a single callback.
		/// </summary>
		private bool needRunOnAdsFinish = false;
		private bool needRunOnAdsFail = false;
		/// <summary>
		/// Work posted by SDK handlers. It is guarded by locking on the queue itself.
		/// </summary>
		private Queue<Action> mainThreadActions = new Queue<Action>();

		/// <summary>
		/// SDK events come on the SDK's thread, so they only raise flags or queue their work. The
		/// queued work and the callbacks run here, in a later Update, and each callback runs at
		/// most once because its field is cleared before it runs.
		/// </summary>
		private void Update()
		{
			Action[] actions;
			lock (mainThreadActions)
			{
				// Copies and clears the queue under the lock, then runs the actions outside it.
				// Anything they post waits until the next frame.
				actions = mainThreadActions.ToArray();
				mainThreadActions.Clear();
			}
			foreach (Action action in actions)
			{
				action();
			}
			// Flags are checked after the queued actions. A queued interstitial close that calls
			// onAdsFinish therefore fires its callback in this same frame.
			if (needRunOnAdsFinish)
			{
				needRunOnAdsFinish = false;
				if (null != onAdsFinishDelegate)
				{
					// The field is cleared before the call, so a callback that starts another show
					// can store a new delegate without it being wiped.
					Action onFinish = onAdsFinishDelegate;
					onAdsFinishDelegate = null;
					onFinish();
				}
			}
			if (needRunOnAdsFail)
			{
				needRunOnAdsFail = false;
				if (null != onAdsFailDelegate)
				{
					Action onFail = onAdsFailDelegate;
					onAdsFailDelegate = null;
					onFail();
				}
			}
		}

		private void runOnMainThread(Action action)
		{
			lock (mainThreadActions)
			{
				mainThreadActions.Enqueue(action);
			}
		}

		public void init(string appid)
		{
			MobileAds.Initialize(appid);
		}

		public void initBanner(string adid)
		{
			Debug.Log("AdsManager initBanner " + adid);
			bannerView = new BannerView(adid, AdSize.Banner, AdPosition.Bottom);
			bannerID = adid;
			bannerView.LoadAd(getBannerAdRequest());
			// On load, applies the stored bannerVisiable. The banner stays hidden until
			// setBannerVisiable(true) has been called.
			bannerView.OnAdLoaded += delegate(object sender, EventArgs args)
			{
				Debug.Log("AdsManager bannerView.OnAdLoaded");
				isBannerLoaded = true;
				if (bannerVisiable)
				{
					bannerView.Show();
				}
				else
				{
					bannerView.Hide();
				}
			};
			bannerView.OnAdFailedToLoad += delegate (object sender, AdFailedToLoadEventArgs args)
			{
				Debug.Log("AdsManager bannerView.OnAdFailedToLoad");
				// StartCoroutine is a Unity call, so it goes through the queue. The same
				// BannerView reloads after 6 seconds, and this repeats on every failure.
				runOnMainThread(delegate { StartCoroutine(loadBannerAdDelay(6f, adid)); });
			};
			bannerView.OnAdOpening += delegate (object sender, EventArgs args)
			{
				Debug.Log("AdsManager bannerView.OnAdOpening");
			};
			bannerView.OnAdClosed += delegate (object sender, EventArgs args)
			{
				Debug.Log("AdsManager bannerView.OnAdClosed");
			};
			bannerView.OnAdLeavingApplication += delegate (object sender, EventArgs args)
			{
				Debug.Log("AdsManager bannerView.OnAdLeavingApplication");
			};
		}

		private System.Collections.IEnumerator loadBannerAdDelay(float time, string adid)
		{
			yield return new WaitForSeconds(time);
			bannerView.LoadAd(getBannerAdRequest());
		}

		private AdRequest getBannerAdRequest()
		{
			return new AdRequest.Builder().Build();
		}

		public void addInterstitialId(string adid)
		{
			Debug.Log("AdsManager addInterstitialId " + adid);
			// A duplicate id is ignored, which keeps the first ad and its load.
			if (!interstitials.ContainsKey(adid))
			{
				InterstitialAd interstitial = getNewInterstitialAd(adid);
				interstitials.Add(adid, interstitial);
				interstitial.LoadAd(getInterstitialAdAdRequest());
			}
		}

		private InterstitialAd getNewInterstitialAd(string adid)
		{
			InterstitialAd interstitial = new InterstitialAd(adid);
			interstitial.OnAdLoaded += delegate (object sender, EventArgs args)
			{
				Debug.Log("AdsManager interstitial.OnAdLoaded");
			};
			interstitial.OnAdFailedToLoad += delegate (object sender, AdFailedToLoadEventArgs args) {
				Debug.Log("AdsManager interstitial.OnAdFailedToLoad");
				runOnMainThread(delegate { StartCoroutine(loadInterstitialAdDelay(6f, adid)); });
			};
			interstitial.OnAdOpening += delegate (object sender, EventArgs args)
			{
				Debug.Log("AdsManager interstitial.OnAdOpening");
			};
			interstitial.OnAdClosed += delegate (object sender, EventArgs args) {
				Debug.Log("AdsManager interstitial.OnAdClosed");
				// Builds a replacement, destroys and removes the closed ad, loads the new one,
				// then reports completion. Every interstitial close counts as a finish.
				runOnMainThread(delegate
				{
					InterstitialAd newInterstitial = getNewInterstitialAd(adid);
					if (interstitials.ContainsKey(adid))
					{
						interstitials[adid].Destroy();
						interstitials.Remove(adid);
					}
					interstitials.Add(adid, newInterstitial);
					newInterstitial.LoadAd(getInterstitialAdAdRequest());
					onAdsFinish();
				});
			};
			interstitial.OnAdLeavingApplication += delegate (object sender, EventArgs args)
			{
				Debug.Log("AdsManager interstitial.OnAdLeavingApplication");
			};
			return interstitial;
		}

		private System.Collections.IEnumerator loadInterstitialAdDelay(float time, string adid)
		{
			yield return new WaitForSeconds(time);
			// Same replace-and-reload step as on close, but it reports no completion. The new ad
			// has its own handlers, so its failures schedule further retries.
			InterstitialAd newInterstitial = getNewInterstitialAd(adid);
			if (interstitials.ContainsKey(adid))
			{
				interstitials[adid].Destroy();
				interstitials.Remove(adid);
			}
			interstitials.Add(adid, newInterstitial);
			newInterstitial.LoadAd(getInterstitialAdAdRequest());
		}

		private AdRequest getInterstitialAdAdRequest()
		{
			return new AdRequest.Builder()
				.Build();
		}

		public void addRewardedVideoId(string adid)
		{
			Debug.Log("AdsManager addRewardedVideoId " + adid);
			// Rewarded video uses the SDK's single shared instance. Each call here loads into that
			// one instance and adds another set of handlers to it.
			RewardBasedVideoAd.Instance.LoadAd(getRewardedVideoAdRequest(), adid);
			RewardBasedVideoAd.Instance.OnAdLoaded += delegate (object sender, EventArgs args)
			{
				Debug.Log("AdsManager RewardBasedVideoAd.Instance.OnAdLoaded");
			};
			RewardBasedVideoAd.Instance.OnAdFailedToLoad += delegate (object sender, AdFailedToLoadEventArgs args) {
				Debug.Log("AdsManager RewardBasedVideoAd.Instance.OnAdFailedToLoad " + args.Message);
				runOnMainThread(delegate { StartCoroutine(loadRewardedVideoDelay(6f, adid)); });
			};
			RewardBasedVideoAd.Instance.OnAdOpening += delegate (object sender, EventArgs args)
			{
				Debug.Log("AdsManager RewardBasedVideoAd.Instance.OnAdOpening");
			};
			RewardBasedVideoAd.Instance.OnAdStarted += delegate (object sender, EventArgs args)
			{
				Debug.Log("RewardBasedVideoAd.Instance.OnAdStarted");
			};
			RewardBasedVideoAd.Instance.OnAdRewarded += delegate (object sender, Reward args)
			{
				Debug.Log("AdsManager RewardBasedVideoAd.Instance.OnAdRewarded");
				// Only raises the flag. The outcome is decided after close.
				needRewardWhenVideoClose = true;
			};
			RewardBasedVideoAd.Instance.OnAdClosed += delegate (object sender, EventArgs args) {
				Debug.Log("AdsManager RewardBasedVideoAd.Instance.OnAdClosed");
				// Starts the next load right away, so a video can be ready for the next request.
				RewardBasedVideoAd.Instance.LoadAd(getRewardedVideoAdRequest(), adid);
				runOnMainThread(delegate { StartCoroutine(AfterRewardAdClosed()); });
			};
			RewardBasedVideoAd.Instance.OnAdLeavingApplication += delegate (object sender, EventArgs args)
			{
				Debug.Log("AdsManager RewardBasedVideoAd.Instance.OnAdLeavingApplication");
			};
		}

		/// <summary>
		/// The 0.25 s wait gives a rewarded event that arrives after close time to set the flag.
		/// For example, close at t and reward at t+0.1 s gives finish. No reward by t+0.25 s gives
		/// fail.
		/// </summary>
		private System.Collections.IEnumerator AfterRewardAdClosed()
		{
			yield return new WaitForSeconds(0.25f);
			Debug.Log("AdsManager RewardBasedVideoAd.Instance.AfterRewardAdClosed");
			if (needRewardWhenVideoClose)
			{
				onAdsFinish();
			}
			else
			{
				onAdsFail();
			}
		}

		private System.Collections.IEnumerator loadRewardedVideoDelay(float time, string adid)
		{
			yield return new WaitForSeconds(time);
			RewardBasedVideoAd.Instance.LoadAd(getRewardedVideoAdRequest(), adid);
		}

		private AdRequest getRewardedVideoAdRequest()
		{
			return new AdRequest.Builder()
				.Build();
		}

		public bool isInterstitialValid(string adid)
		{
			if (interstitials.ContainsKey(adid))
			{
				// Returns false for a registered id whose ad is not loaded, and also for an
				// unknown id.
				return interstitials[adid].IsLoaded();
			}
			return false;
		}

		public void interstitialAds(string adid, Action onAdsFinishDelegate)
		{
			// When the ad is not ready, nothing is shown and the previous callback is kept, so the
			// caller is never notified.
			if (interstitials.ContainsKey(adid) && isInterstitialValid(adid))
			{
				this.onAdsFinishDelegate = onAdsFinishDelegate;
				interstitials[adid].Show();
			}
		}

		public bool isRewardedVideoValid(string adid)
		{
			// Ignores adid and reports the state of the shared rewarded instance.
			return RewardBasedVideoAd.Instance.IsLoaded();
		}

		public void rewardedVideo(string adid, Action onAdsFinishDelegate, Action onAdsFailDelegate = null)
		{
			// Resets the reward flag and stores both callbacks before the readiness check. If no
			// video is loaded, nothing is shown, but the callbacks stay stored.
			needRewardWhenVideoClose = false;
			this.onAdsFinishDelegate = onAdsFinishDelegate;
			this.onAdsFailDelegate = onAdsFailDelegate;
			if (RewardBasedVideoAd.Instance.IsLoaded())
			{
				RewardBasedVideoAd.Instance.Show();
			}
		}

		public void setBannerVisiable(bool visiable)
		{
			Debug.Log("AdsManager setBannerVisiable " + visiable);
			// Before initBanner there is no view, so the request is dropped and bannerVisiable is
			// left unchanged.
			if (null == bannerView)
			{
				return;
			}
			bannerVisiable = visiable;
			if (visiable)
			{
				bannerView.Show();
			}
			else
			{
				bannerView.Hide();
			}
		}

		public bool isBannerValid()
		{
			return isBannerLoaded;
		}

		/// <summary>
		/// Only raises a flag. The stored delegate runs in a later Update.
		/// </summary>
		public void onAdsFinish()
		{
			needRunOnAdsFinish = true;
		}

		public void onAdsFail()
		{
			needRunOnAdsFail = true;
		}
	}
}
