// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): the types src/ names, and a banner that prints what it does.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        readonly string name;
        // Test-only view of the banner: whether it is on screen.
        public bool showing;

        // position is the plugin's AdPosition, which lives in src/ and so is taken as any enum here.
        public BannerView(string adUnitId, AdSize adSize, Enum position)
        {
            name = "Banner " + adUnitId + " " + adSize.width + "x" + adSize.height + " at " + position;
        }

        // A loaded banner shows itself, as the plugin's does.
        public void LoadAd(AdRequest request) { showing = true; Debug.Log(name + " loaded and shown"); }

        public void Show() { showing = true; Debug.Log(name + " shown"); }

        public void Hide() { showing = false; Debug.Log(name + " hidden"); }

        public void Destroy() { showing = false; Debug.Log(name + " destroyed"); }
    }
}
