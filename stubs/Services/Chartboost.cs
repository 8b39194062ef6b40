// Stand-in for the Chartboost SDK (namespace ChartboostSDK): no network and no real ads; an
// interstitial is cached at once and each action is logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation GameOver = new CBLocation("GameOver");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        /// <summary>Raised when the player closes a shown interstitial.</summary>
        public static event Action<CBLocation> didCloseInterstitial;
        // The stand-in's interstitials are always closed, never dismissed, so this is never raised.
        public static event Action<CBLocation> didDismissInterstitial { add { } remove { } }

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
            Debug.Log("Chartboost: interstitial cached at " + location + ", no real ad");
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        /// <summary>Uses up the cached interstitial; the player closes it at once.</summary>
        public static void showInterstitial(CBLocation location)
        {
            if (!cached.Remove(location))
            {
                Debug.Log("Chartboost: no interstitial cached at " + location + ", nothing shown");
                return;
            }
            Debug.Log("Chartboost: interstitial shown at " + location + " and closed by the player, no real ad");
            didCloseInterstitial?.Invoke(location);
        }
    }
}
