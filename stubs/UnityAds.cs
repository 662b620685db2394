// Stand-in for the Unity Ads SDK: ready once initialised, and Show prints the ad it shows.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized;

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;

        public static bool IsReady(string placementId = null) => isInitialized;

        public static void Show(string placementId = "video")
        {
            if (isInitialized) Console.WriteLine("Unity ad shown: " + placementId);
        }
    }
}
