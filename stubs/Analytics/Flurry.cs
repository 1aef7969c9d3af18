// Stand-in for the Flurry analytics plug-in: it records the calls instead of sending them.
using System;
using System.Collections.Generic;
using MoreMountains.Tools;

namespace Analytics
{
    public enum LogLevel { All }

    public interface IAnalytics
    {
        void StartSession(string iOSApiKey, string androidApiKey);
        void SetLogLevel(LogLevel level);
    }

    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        /// <summary>The calls made, in order, e.g. "StartSession ios-key android-key".</summary>
        [NonSerialized] public readonly List<string> calls = new List<string>();

        public void StartSession(string iOSApiKey, string androidApiKey) => calls.Add("StartSession " + iOSApiKey + " " + androidApiKey);
        public void SetLogLevel(LogLevel level) => calls.Add("SetLogLevel " + level);
    }
}
