/*
 * Subscribes to "showMyTargetAd" for its lifetime and answers the event by calling the static
 * initAd method on an Android Java class. The class name is built from the app's bundle identifier
 * plus ".MyTargetPlugin".
 */
using System;
using UnityEngine;

public class MyTargetAd : MonoBehaviour
{
    public void AddEventHandlers()
    {
        EventDispatcher.Instance.AddEventHandler("showMyTargetAd", ShowAd);
    }

    public void RemoveEventHandlers()
    {
        EventDispatcher.Instance.RemoveEventHandler("showMyTargetAd", ShowAd);
    }

    void Start()
    {
        AddEventHandlers();
    }

    private void OnDestroy()
    {
        RemoveEventHandlers();
    }

    private void ShowAd(EventArgs obj)
    {
        // The using block disposes the Java class reference as soon as the call returns.
        using (AndroidJavaClass plugin = new AndroidJavaClass(Application.bundleIdentifier + ".MyTargetPlugin"))
        {
            if (plugin != null)
            {
                plugin.CallStatic("initAd");
            }
        }
    }
}
