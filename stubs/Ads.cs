// Stand-in for the ad network's SDK: caching makes a full-screen ad and a rewarded video ready;
// showing one prints it and uses it up. A rewarded video ends at once.
using System;

namespace AdNetwork
{
    public static class Ads
    {
        public const int VideoReward = 1;
        static bool fullScreenReady, videoReady;

        public static event Action<int> VideoDismissed;

        internal static void Reset() => fullScreenReady = videoReady = false;
        public static void CacheFullScreen() => fullScreenReady = true;
        public static void CacheVideo() => videoReady = true;
        public static bool IsVideoReady() => videoReady;

        public static void ShowFullScreen()
        {
            if (!fullScreenReady) return;
            fullScreenReady = false;
            Console.WriteLine("Ad: full screen");
        }

        public static void ShowVideo()
        {
            if (!videoReady) return;
            videoReady = false;
            Console.WriteLine("Ad: rewarded video");
            VideoDismissed?.Invoke(VideoReward);
        }
    }
}
