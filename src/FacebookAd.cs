/*
 * Answers the "showAd" and "showAdCooldown" events with an Audience Network interstitial and keeps
 * one ad loaded ahead of time. Start requests the first ad and then subscribes to the events. Each
 * successful show disposes the shown ad and at once requests a replacement. The isLoaded flag is
 * set by the load callback and cleared on show, so Show is called only on an ad that has finished
 * loading. In the editor no ad is ever created, so show requests only log.
 */
using System;
using AudienceNetwork;
using UnityEngine;

public class FacebookAd : MonoBehaviour, IEventListener
{
    private AudienceNetwork.InterstitialAd interstitialAd;
    private bool isLoaded;
    /// <summary>
    /// Starting at minus the cooldown lets the first cooldown request through: at Time.time 0, 0 -
    /// (-60) = 60, which is not below 60.
    /// </summary>
    float lastShowTime = -60;
    float coolDown = 60;

    public void AddEventHandlers()
    {
		EventDispatcher.Instance.AddEventHandler("showAd", OnShowAd);
        EventDispatcher.Instance.AddEventHandler("showAdCooldown", OnShowAdCoolDown);
    }

    public void RemoveEventHandlers()
    {
		EventDispatcher.Instance.RemoveEventHandler("showAd", OnShowAd);
        EventDispatcher.Instance.RemoveEventHandler("showAdCooldown", OnShowAdCoolDown);
    }

    private void Start()
    {
        LoadAd();
        AddEventHandlers();
    }

    private void OnDestroy()
    {
        RemoveEventHandlers();
        // This is still null in the editor, because LoadAd returns there before creating an ad.
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }

        Debug.Log("InterstitialAdTest was destroyed!");
    }

    private void OnShowAd(EventArgs args)
    {
        // This records the attempt even when no ad is loaded, so the cooldown counts from the last
        // request, not only from real shows.
        lastShowTime = Time.time;
        if (isLoaded)
        {
            interstitialAd.Show();
            Debug.Log("show ad");
            // Clearing the flag first means any request that arrives before the replacement loads
            // takes the else branch.
            isLoaded = false;
            interstitialAd.Dispose();
            LoadAd();
            GoogleAnalytics.instance.LogEvent("ad", "fb inter");
        }
        else
        {
            Debug.Log("Ad not loaded. Click load to request an ad.");
        }
    }

    private void OnShowAdCoolDown(EventArgs args)
    {
        // For example, with the last request at 100s, a request at 130s gives 30 < 60 and is
        // dropped, while one at 160s goes through.
        if(Time.time - lastShowTime < coolDown)
        {
            return;
        }
        OnShowAd(args);
    }

    private void LoadAd()
    {
        Debug.Log("load ad");
        if( Application.isEditor)
        {
            return;
        }

        interstitialAd = new InterstitialAd("YOUR_PLACEMENT_ID");
        interstitialAd.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = (delegate() {
            Debug.Log("Interstitial ad loaded.");
            // This is the only place isLoaded becomes true; the failure callback below only logs,
            // so a failed load leaves the flag false.
            isLoaded = true;
        });
        interstitialAd.InterstitialAdDidFailWithError = (delegate(string error) {
            Debug.Log("Interstitial ad failed to load with error: " + error);
        });
        interstitialAd.InterstitialAdWillLogImpression = (delegate() {
            Debug.Log("Interstitial ad logged impression.");
        });
        interstitialAd.InterstitialAdDidClick = (delegate() {
            Debug.Log("Interstitial ad clicked.");
        });

        // Initiate a request to load an ad.
        interstitialAd.LoadAd();
    }

    private void OnShowNativeAd(EventArgs args)
    {
    }

    private void OnHideNativeAd(EventArgs args)
    {
    }
}
