// Stand-in for Unity Ads, an ad service that is not here: it writes each call to the console.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported
        {
            get
            {
                Console.WriteLine("ads supported");
                return true;
            }
        }

        public static void Initialize(string gameId)
        {
            initialized = true;
            Console.WriteLine("ads initialize " + gameId);
        }

        /// <summary>
        /// IsReady is true right after Initialize, unlike Unity Ads.
        /// </summary>
        public static bool IsReady()
        {
            Console.WriteLine("ads ready " + initialized);
            return initialized;
        }

        public static void Show(string placementId) => Console.WriteLine("ads show " + placementId);
    }
}
