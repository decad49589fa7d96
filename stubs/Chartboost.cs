// Stand-in for the Chartboost ad SDK (ChartboostSDK): no ads are fetched or drawn. Caching an ad
// raises its did-cache event on the player loop (Host.Post) and makes has* true; showing a cached
// ad uses it up, and a shown rewarded video completes (didCompleteRewardedVideo). Host.Resetting
// forgets the cached ads and the event handlers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation MainMenu = new CBLocation("Main Menu");

        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public enum CBImpressionError { Internal, NoAdFound }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), videos = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCacheInterstitial, didCacheRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        /// <summary>The location and the reward (the stand-in gives 10).</summary>
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        static Chartboost()
        {
            Host.Resetting += () =>
            {
                interstitials.Clear();
                videos.Clear();
                didCacheInterstitial = didCacheRewardedVideo = null;
                didFailToLoadInterstitial = null;
                didCompleteRewardedVideo = null;
            };
        }

        public static void cacheInterstitial(CBLocation location) =>
            Host.Post(() => { interstitials.Add(location); didCacheInterstitial?.Invoke(location); });

        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

        public static void showInterstitial(CBLocation location) => interstitials.Remove(location);

        public static void cacheRewardedVideo(CBLocation location) =>
            Host.Post(() => { videos.Add(location); didCacheRewardedVideo?.Invoke(location); });

        public static bool hasRewardedVideo(CBLocation location) => videos.Contains(location);

        public static void showRewardedVideo(CBLocation location)
        {
            if (videos.Remove(location)) Host.Post(() => didCompleteRewardedVideo?.Invoke(location, 10));
        }
    }
}
