/*
 * Shows one of five ad kinds each time this component is enabled and hides that same kind when it
 * is disabled, then advances a counter so each enable/disable cycle moves to the next kind. Native
 * kinds are shown by toggling the assigned GameObjects directly. The other kinds send named events
 * through EventDispatcher to listener components, such as those that subscribe to "showAd" and
 * "showMyTargetAd".
 */
using UnityEngine;

public class AdRotator : MonoBehaviour
{
    public GameObject FbNative;
    public GameObject PubNative;

    /// <summary>
    /// Index of the ad kind for the current enable cycle; it starts at 0, so the first enable
    /// dispatches "showMyTargetAd".
    /// </summary>
    int type;
    int types = 5;

    public void Awake()
    {
        // Unity runs Awake before this instance's first OnEnable, so this call happens before any
        // ad is shown.
        PubNativeAd.InitAdvertisingId();
    }

    public void OnEnable()
    {
        switch (type)
        {
            case 0:
                ShowMyTarget();
                break;
            case 1:
                ShowFbInter();
                break;
            case 2:
                ShowFbNative();
                break;
            case 3:
                ShowPubNative();
                break;
            case 4:
                ShowSmaato();
                break;
        }
    }

    public void OnDisable()
    {
        // Cases 0 and 1 only dispatch a show event, so there is nothing to hide for them.
        switch (type)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                HideFbNative();
                break;
            case 3:
                HidePubNative();
                break;
            case 4:
                HideSmaato();
                break;
        }
        // The counter advances after the hide switch so the hide always matches what OnEnable
        // showed; for example, 4 becomes (4 + 1) % 5 = 0 and wraps back to the first kind.
        type = (type + 1) % types;
    }

    void ShowMyTarget()
    {
        EventDispatcher.Instance.Dispatch("showMyTargetAd");
    }

    void ShowFbNative()
    {
        FbNative.SetActive(true);
        GoogleAnalytics.instance.LogEvent("ad", "fb native");
    }

    void HideFbNative()
    {
        FbNative.SetActive(false);
    }

    void ShowPubNative()
    {
        PubNative.SetActive(true);
    }

    void HidePubNative()
    {
        PubNative.SetActive(false);
    }

    void ShowSmaato()
    {
        EventDispatcher.Instance.Dispatch("showSmaatoAd");
    }

    void HideSmaato()
    {
        EventDispatcher.Instance.Dispatch("hideSmaatoAd");
    }

    void ShowFbInter()
    {
        EventDispatcher.Instance.Dispatch("showAd");
    }
}
