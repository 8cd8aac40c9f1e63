// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no network. Every placement is ready
// once Initialize has run; a shown ad is watched to the end and prints one line.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {

    public enum ShowResult { Failed, Skipped, Finished }

    public interface IUnityAdsListener {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement {
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        static bool initialized;

        public static void AddListener(IUnityAdsListener listener) {
            listeners.Add(listener);
        }

        public static void RemoveListener(IUnityAdsListener listener) {
            listeners.Remove(listener);
        }

        public static void Initialize(string gameId, bool testMode) {
            Console.WriteLine("[Unity Ads] initialised for game " + gameId);
            initialized = true;
        }

        public static bool IsReady() {
            return initialized;
        }

        public static bool IsReady(string placementId) {
            return initialized;
        }

        /// <summary>Shows the default placement.</summary>
        public static void Show() {
            Show("video");
        }

        /// <summary>
        /// Calls back at once with Finished, unlike Unity Ads, which shows the ad later and may
        /// report Skipped or Failed.
        /// </summary>
        public static void Show(string placementId) {
            Console.WriteLine("[Unity Ads] " + placementId + " shown");
            foreach (IUnityAdsListener listener in listeners.ToArray()) { listener.OnUnityAdsDidStart(placementId); }
            foreach (IUnityAdsListener listener in listeners.ToArray()) { listener.OnUnityAdsDidFinish(placementId, ShowResult.Finished); }
        }

        internal static void Reset() {
            listeners.Clear();
            initialized = false;
        }
    }
}
