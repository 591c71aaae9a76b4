// Stand-in for the Flurry analytics service's SDK, which can't be had here: it keeps and prints each
// event it gets instead of sending it.
using System;
using System.Collections.Generic;

namespace FlurrySDK
{
    public static class Flurry
    {
        public static readonly List<string> events = new List<string>();

        public static void LogEvent(string eventName) => Keep("event " + eventName);

        public static void EndTimedEvent(string eventName) => Keep("timed event ended " + eventName);

        static void Keep(string line)
        {
            events.Add(line);
            Console.WriteLine("[Flurry] " + line);
        }
    }
}
