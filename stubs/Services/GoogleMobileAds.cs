// Stand-in for the Google Mobile Ads plugin (namespaces GoogleMobileAds and GoogleMobileAds.Api):
// no network and no real ads; a requested ad is loaded at the next frame and each action is logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds
{
    /// <summary>Runs the requested ad loads at the next frame; drops them when the scene unloads.</summary>
    static class AdLoader
    {
        static readonly List<Action> pending = new List<Action>();

        static AdLoader()
        {
            Engine.FrameUpdate += () =>
            {
                var loads = pending.ToArray();
                pending.Clear();
                foreach (var load in loads) load();
            };
            Engine.SceneUnloaded += pending.Clear;
        }

        internal static void LoadAtNextFrame(Action load)
        {
            pending.Add(load);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        readonly string[] testDevices;

        AdRequest(string[] testDevices)
        {
            this.testDevices = testDevices;
        }

        public override string ToString()
        {
            return "test devices: " + string.Join(", ", testDevices);
        }

        public class Builder
        {
            readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(testDevices.ToArray());
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");
        public static readonly AdSize Leaderboard = new AdSize("Leaderboard");

        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    /// <summary>A banner; it is on screen from the frame it is loaded until Destroy.</summary>
    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;
        bool destroyed;

        public event EventHandler<EventArgs> AdLoaded;
        // The stand-in's loads never fail and nobody taps its banner, so these are never raised.
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad { add { } remove { } }
        public event EventHandler<EventArgs> AdOpened { add { } remove { } }
        public event EventHandler<EventArgs> AdClosing { add { } remove { } }
        public event EventHandler<EventArgs> AdClosed { add { } remove { } }
        public event EventHandler<EventArgs> AdLeftApplication { add { } remove { } }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob: banner " + size + " at " + position + " requested for " + adUnitId + " (" + request + "), no real ad");
            AdLoader.LoadAtNextFrame(() =>
            {
                if (!destroyed) AdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            destroyed = true;
            Debug.Log("AdMob: banner " + adUnitId + " destroyed");
        }
    }

    /// <summary>A full-screen ad; Show plays it through to the player closing it.</summary>
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, destroyed;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        // The stand-in's loads never fail and the player never leaves through its ad.
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad { add { } remove { } }
        public event EventHandler<EventArgs> AdLeftApplication { add { } remove { } }

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob: interstitial requested for " + adUnitId + " (" + request + "), no real ad");
            AdLoader.LoadAtNextFrame(() =>
            {
                if (destroyed) return;
                loaded = true;
                AdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        /// <summary>Shows the loaded ad once; the player closes it at once.</summary>
        public void Show()
        {
            if (!IsLoaded())
            {
                Debug.Log("AdMob: interstitial " + adUnitId + " not loaded, nothing shown");
                return;
            }
            loaded = false;
            Debug.Log("AdMob: interstitial " + adUnitId + " shown and closed by the player, no real ad");
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            Debug.Log("AdMob: interstitial " + adUnitId + " destroyed");
        }
    }
}
