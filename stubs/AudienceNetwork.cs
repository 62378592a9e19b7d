// Stand-in for the ad network's Unity SDK (Audience Network): an interstitial ad with no network
// behind it. LoadAd loads a blank ad at once and reports InterstitialAdDidLoad; Show writes to the
// log and reports the impression.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd : IDisposable
    {
        readonly string placementId;

        public Action InterstitialAdDidLoad;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdWillLogImpression;
        public Action InterstitialAdDidClick;

        public InterstitialAd(string placementId)
        {
            this.placementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            InterstitialAdDidLoad();
        }

        public void Show()
        {
            Debug.Log("InterstitialAd.Show: " + placementId);
            InterstitialAdWillLogImpression();
        }

        public void Dispose()
        {
        }
    }
}
