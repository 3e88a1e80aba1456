// Stand-in for Unity Ads, which can't be had here: only what UnityAdsManager calls, plus the end of
// the open ad, as the player watches it to the end or skips it.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement {
        private static string gameId;
        private static ShowOptions openOptions;

        /// <summary>
        /// True, as on a phone; the example or a test may set it false to try an unsupported platform.
        /// </summary>
        public static bool isSupported = true;

        public static void Initialize(string appId) {
            gameId = appId;
        }

        public static bool IsReady(string zoneId) {
            return !String.IsNullOrEmpty(gameId) && Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(string zoneId, ShowOptions options) {
            if (IsReady(zoneId)) {
                openOptions = options;
            } else {
                Report(options, ShowResult.Failed);
            }
        }

        /// <summary>
        /// Stand-in only: the open ad ends, Finished or Skipped.
        /// </summary>
        public static void EndAd(ShowResult result) {
            var options = openOptions;
            openOptions = null;
            Report(options, result);
        }

        internal static void Restart() {
            gameId = null;
            openOptions = null;
            isSupported = true;
        }

        private static void Report(ShowOptions options, ShowResult result) {
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
