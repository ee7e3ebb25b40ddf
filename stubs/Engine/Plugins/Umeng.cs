// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): events are kept in Analytics.Events and logged instead of being sent.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.StandIn;

namespace Umeng
{
    public static class Analytics
    {
        /// <summary>Every event recorded, oldest first: "id", "id:label" or "id:key=value,..."; GA calls as "GA.Method:args". Cleared by Host.Reset.</summary>
        public static readonly List<string> Events = new List<string>();

        static Analytics() { Host.Resetting += Events.Clear; }

        /// <summary>
        /// The entry is only kept in Events and written to the log. Nothing is sent to the Umeng
        /// service, whereas the real SDK reports each event there.
        /// </summary>
        internal static void Record(string entry) { Events.Add(entry); UnityEngine.Debug.Log("Umeng " + entry); }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("Start:" + appKey + "," + channelId); }

        public static void Event(string eventId) { Record(eventId); }

        public static void Event(string eventId, string label) { Record(eventId + ":" + label); }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Record(eventId + ":" + string.Join(",", attributes.Select(kv => kv.Key + "=" + kv.Value)));
        }
    }

    public class GA
    {
        public enum BonusSource { System = 1, Sigin, Misson, Achievement }

        public static void ProfileSignIn(string userId) { Analytics.Record("GA.ProfileSignIn:" + userId); }

        public static void Bonus(double coin, BonusSource source) { Analytics.Record(Format("GA.Bonus", coin, source)); }

        public static void Bonus(string item, int amount, double price, BonusSource source) { Analytics.Record(Format("GA.Bonus", item, amount, price, source)); }

        public static void Buy(string item, int amount, double price) { Analytics.Record(Format("GA.Buy", item, amount, price)); }

        private static string Format(string name, params object[] args)
        {
            return name + ":" + string.Join(",", args.Select(a => System.Convert.ToString(a, CultureInfo.InvariantCulture)));
        }
    }
}
