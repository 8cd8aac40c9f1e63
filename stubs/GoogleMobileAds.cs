// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api, GoogleMobileAds.Common): no network.
// An ad with a unit id loads at once, one with an empty id fails to load; a shown ad is watched to
// the end, and its events come on the SDK's own thread, not on Unity's main thread. Each show and
// hide prints one line, so a run shows what a player would see.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace GoogleMobileAds.Api {

    public class InitializationStatus { }

    public static class MobileAds {
        public static void Initialize(Action<InitializationStatus> initCompleteAction) {
            initCompleteAction(new InitializationStatus());
        }
    }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() {
                return new AdRequest();
            }
        }
    }

    public class AdErrorEventArgs : EventArgs {
        public string Message;
    }

    public class Reward : EventArgs { }

    public class AdSize {
        public static readonly AdSize Banner = new AdSize { Height = 50 };
        public int Height;
    }

    public enum AdPosition { Top, Bottom }

    /// <summary>What the three kinds of ad share in this stand-in: loading, the close event, Destroy.</summary>
    public class Ad {
        protected readonly string unitId;
        protected bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        protected Ad(string adUnitId) {
            unitId = adUnitId;
        }

        public void LoadAd(AdRequest request) {
            loaded = unitId != "";
            if (loaded) {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            } else {
                OnAdFailedToLoad?.Invoke(this, new AdErrorEventArgs { Message = "no ad unit id" });
            }
        }

        public bool IsLoaded() {
            return loaded;
        }

        public void Destroy() {
            loaded = false;
        }

        protected void Close() {
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raises an event on the SDK's own thread; what a handler throws there is printed and lost.</summary>
        protected static void OnSdkThread(Action raise) {
            Thread thread = new Thread(() => {
                try { raise(); } catch (Exception e) { Console.WriteLine("Exception on the ad SDK's thread: " + e.Message); }
            });
            thread.Start();
            thread.Join();
        }
    }

    public class InterstitialAd : Ad {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public void Show() {
            Console.WriteLine("[AdMob] interstitial " + unitId + " shown");
            OnSdkThread(Close);
        }
    }

    public class RewardedAd : Ad {
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string adUnitId) : base(adUnitId) { }

        public void Show() {
            Console.WriteLine("[AdMob] rewarded " + unitId + " shown");
            OnSdkThread(() => OnUserEarnedReward?.Invoke(this, new Reward()));
            OnSdkThread(Close);
        }
    }

    public class BannerView : Ad {
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition) : base(adUnitId) {
            size = adSize;
            position = adPosition;
        }

        public void Show() {
            if (loaded) { Console.WriteLine("[AdMob] banner " + unitId + " shown at " + position); }
        }

        public void Hide() {
            if (loaded) { Console.WriteLine("[AdMob] banner " + unitId + " hidden"); }
        }

        public float GetHeightInPixels() {
            return size.Height;
        }
    }
}

namespace GoogleMobileAds.Common {
    public static class MobileAdsEventExecutor {
        static readonly ConcurrentQueue<Action> queued = new ConcurrentQueue<Action>();

        /// <summary>Queues the action; the player loop runs it on the main thread after the frame's Updates.</summary>
        public static void ExecuteInUpdate(Action action) {
            queued.Enqueue(action);
        }

        internal static void Update() {
            while (queued.TryDequeue(out Action action)) { action(); }
        }

        internal static void Reset() {
            queued.Clear();
        }
    }
}
