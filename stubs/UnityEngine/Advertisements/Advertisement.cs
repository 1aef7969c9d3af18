// Stand-in for the Unity Ads API: no ad is ever ready and Show reports Failed, unless a test sets the hooks.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Test hooks: whether an ad is ready, and the result a shown ad reports.</summary>
        public static bool TestReady;
        public static ShowResult TestResult = ShowResult.Failed;

        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static string gameId { get; private set; }

        public static void Initialize(string appId)
        {
            gameId = appId;
            isInitialized = true;
        }

        public static bool IsReady() => TestReady;
        public static bool IsReady(string placementId) => TestReady;

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions showOptions)
            => showOptions?.resultCallback?.Invoke(TestReady ? TestResult : ShowResult.Failed);
    }
}
