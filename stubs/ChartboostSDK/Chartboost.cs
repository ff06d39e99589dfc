// Stand-in for the Chartboost ad SDK: caching loads an interstitial for a location, showing prints that
// it is shown there and uses it up. No network, no real ads.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() => name;

        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation Startup = new CBLocation("Startup");
        public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
        public static readonly CBLocation Pause = new CBLocation("Pause");
        public static readonly CBLocation ItemStore = new CBLocation("Item Store");
        public static readonly CBLocation GameOver = new CBLocation("Game Over");
        public static readonly CBLocation LevelComplete = new CBLocation("Level Complete");
        public static readonly CBLocation GameScreen = new CBLocation("Game Screen");
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> loaded = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location) => loaded.Add(location);
        public static bool hasInterstitial(CBLocation location) => loaded.Contains(location);
        public static void showInterstitial(CBLocation location)
        {
            if (loaded.Remove(location)) Console.WriteLine("Ad: interstitial shown at " + location);
        }

        internal static void Reset() => loaded.Clear();
    }
}
