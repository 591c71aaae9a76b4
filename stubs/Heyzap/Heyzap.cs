// Stand-in for the Heyzap ad network SDK, which no registry serves and which can't be reached here:
// a fetched ad of a tag becomes available, and a shown ad is printed and closes at once.
using System;
using System.Collections.Generic;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void start(string publisherId, int options) => Console.WriteLine("[Heyzap] started for " + publisherId);

        public static void ShowMediationTestSuite() => Console.WriteLine("[Heyzap] mediation test suite shown");
    }

    public class HZShowOptions
    {
        public string Tag;
    }

    /// <summary>One kind of ad: the tags fetched and not yet shown, and the listener told of each step.</summary>
    class HZAdUnit
    {
        readonly string kind;
        readonly HashSet<string> available = new HashSet<string>();
        internal Action<string, string> listener = delegate { };

        internal HZAdUnit(string kind)
        {
            this.kind = kind;
        }

        internal void Fetch(string tag)
        {
            available.Add(tag);
            listener("available", tag);
        }

        internal bool IsAvailable(string tag) => available.Contains(tag);

        internal void Show(string tag)
        {
            if (!available.Remove(tag))
            {
                listener("failed", tag);
                return;
            }
            listener("show", tag);
            Console.WriteLine("[Heyzap] " + kind + " ad shown: " + tag);
            listener("hide", tag);
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static readonly HZAdUnit ads = new HZAdUnit("interstitial");

        public static void SetDisplayListener(AdDisplayListener listener) => ads.listener = (state, tag) => listener(state, tag);
        public static void Fetch() => ads.Fetch("default");
        public static void Fetch(string tag) => ads.Fetch(tag);
        public static bool IsAvailable() => ads.IsAvailable("default");
        public static void Show() => ads.Show("default");
        public static void ShowWithOptions(HZShowOptions options) => ads.Show(options.Tag ?? "default");
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static readonly HZAdUnit ads = new HZAdUnit("rewarded");

        public static void SetDisplayListener(AdDisplayListener listener) => ads.listener = (state, tag) => listener(state, tag);
        public static void Fetch() => ads.Fetch("default");
        public static bool IsAvailable() => ads.IsAvailable("default");
        public static void Show() => ads.Show("default");
    }
}
