// Stand-in for Unity Ads (not Unity's code): ready once initialised, logs each ad shown; no ad network is reached.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Console.WriteLine("[ads] initialized " + gameId);
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static void Show()
        {
            Console.WriteLine("[ads] ad shown");
        }
    }
}
