// Stand-in for the Facebook SDK (not Facebook's code): logs what the game asks of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            Console.WriteLine("[facebook] initialized");
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("[facebook] app activated");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            // A null parameters dictionary throws here, whereas the Facebook SDK takes null as its
            // default.
            Console.WriteLine("[facebook] event " + logEvent + " " + valueToSum + " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
