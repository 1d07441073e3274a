// Stands in for the Audience Network SDK's interstitial ad: every ad loads at once, and each
// Show is counted.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd : IDisposable
    {
        public static int Shown;  // host side: ads shown since the last Reset
        public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
        public Action<string> InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) { }
        public void Register(GameObject gameObject) { }
        public void LoadAd() { InterstitialAdDidLoad?.Invoke(); }
        public bool Show()
        {
            Shown++;
            return true;
        }
        public void Dispose() { }
        public static void Reset() { Shown = 0; }
    }
}
