// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): initialization and the small types the ads use.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("[GoogleMobileAds] Initialize " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public class Reward : EventArgs
    {
    }

    public class CustomNativeTemplateAd
    {
    }
}
