// Stand-in for the Umeng analytics SDK (Umeng.Analytics and Umeng.GA): every call is recorded in
// Analytics.Calls, one line each, and sent nowhere.
using System.Collections.Generic;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> Calls = new List<string>();

        internal static void Record(string call, params object[] args)
        {
            Calls.Add(call + "(" + string.Join(", ", args) + ")");
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Record("StartWithAppKeyAndChannelId", appKey, channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Record("SetLogEnabled", value);
        }

        public static void Event(string eventId)
        {
            Record("Event", eventId);
        }

        public static void Event(string eventId, string label)
        {
            Record("Event", eventId, label);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            List<string> pairs = new List<string>();
            if (attributes != null)
            {
                foreach (KeyValuePair<string, string> pair in attributes)
                {
                    pairs.Add(pair.Key + "=" + pair.Value);
                }
            }
            Record("Event", eventId, "{" + string.Join(", ", pairs) + "}");
        }

        public static void EventBegin(string eventId)
        {
            Record("EventBegin", eventId);
        }

        public static void EventEnd(string eventId)
        {
            Record("EventEnd", eventId);
        }
    }

    public static class GA
    {
        /// <summary>
        /// PaySource, BonusSource and Gender declare no members in this stub, unlike the Umeng
        /// SDK's named values, so callers can pass only cast integers, which are recorded as
        /// numbers.
        /// </summary>
        public enum PaySource
        {
        }

        public enum BonusSource
        {
        }

        public enum Gender
        {
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Analytics.Record("GA.Pay", cash, (int)source, coin);
        }

        public static void Buy(string item, int amount, double price)
        {
            Analytics.Record("GA.Buy", item, amount, price);
        }

        public static void StartLevel(string level)
        {
            Analytics.Record("GA.StartLevel", level);
        }

        public static void FinishLevel(string level)
        {
            Analytics.Record("GA.FinishLevel", level);
        }

        public static void FailLevel(string level)
        {
            Analytics.Record("GA.FailLevel", level);
        }

        public static void SetUserLevel(string level)
        {
            Analytics.Record("GA.SetUserLevel", level);
        }

        public static void SetUserInfo(string userId, Gender gender, int age, string platform)
        {
            Analytics.Record("GA.SetUserInfo", userId, (int)gender, age, platform);
        }

        public static void Bonus(string item, int amount, double price, BonusSource source)
        {
            Analytics.Record("GA.Bonus", item, amount, price, (int)source);
        }

        public static void Bonus(double coin, BonusSource source)
        {
            Analytics.Record("GA.Bonus", coin, (int)source);
        }
    }
}
