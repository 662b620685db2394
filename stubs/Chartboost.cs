// Stand-in for the Chartboost SDK: prints each interstitial it caches or shows.
using System;

namespace ChartboostSDK
{
    public enum CBLocation { Default, MainMenu, LevelComplete }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => Console.WriteLine("Chartboost interstitial cached at " + location);

        public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost interstitial shown at " + location);
    }
}
