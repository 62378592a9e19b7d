// Stand-in for the analytics service's Unity plugin: each event is written to the log, not sent.
using UnityEngine;

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics instance = new GoogleAnalytics();

    public void LogEvent(string eventCategory, string eventAction)
    {
        Debug.Log("analytics: " + eventCategory + " / " + eventAction);
    }
}
