/*
 * Shows or hides a Smaato banner through a Java plugin, driven by the showSmaatoAd and
 * hideSmaatoAd events, which are registered in Awake and removed on destroy. Each event fetches
 * the plugin through getInstance with the stored url, size and position fields, then calls load or
 * hide on it. A successful load is also logged as an ad event to GoogleAnalytics.
 */
using UnityEngine;

public class SmaatoAd : MonoBehaviour, IEventListener
{
	/// <summary>
	/// orientation and verticalPosition are never assigned, so 0 is passed for both.
	/// </summary>
	private int orientation;
	private string url = "http://203.0.113.10/troll.html";
	private int width = 240;
	private int height = 360;
	private int horizontalPosition = 1;
	private int verticalPosition;

	public void AddEventHandlers()
	{
		EventDispatcher.Instance.AddEventHandler("showSmaatoAd", ShowAd);
		EventDispatcher.Instance.AddEventHandler("hideSmaatoAd", HideAd);
	}

	public void RemoveEventHandlers()
	{
		EventDispatcher.Instance.RemoveEventHandler("showSmaatoAd", ShowAd);
		EventDispatcher.Instance.RemoveEventHandler("hideSmaatoAd", HideAd);
	}

	private void Awake()
	{
		AddEventHandlers();
	}

	private void OnDestroy()
	{
		RemoveEventHandlers();
	}

	private void ShowAd( System.EventArgs args )
	{
		using AndroidJavaObject pluginInstance = getPluginInstance();
		if(pluginInstance != null)
		{
			pluginInstance.Call("load");
			GoogleAnalytics.instance.LogEvent ("ad", "smaato");
		}
		else
		{
			Debug.Log ("plugin instance is null");
		}
	}

	private void HideAd( System.EventArgs args )
	{
		using AndroidJavaObject pluginInstance = getPluginInstance();
		if(pluginInstance != null)
		{
			pluginInstance.Call("hide");
		}
		else
		{
			Debug.Log ("plugin instance is null");
		}
	}

	private AndroidJavaObject getPluginInstance()
	{
		using (AndroidJavaClass pluginClass = new AndroidJavaClass(Application.bundleIdentifier + ".SmaatoPlugin"))
		{
			if(pluginClass != null)
			{
				return pluginClass.CallStatic<AndroidJavaObject>("getInstance", url , width, height, orientation, horizontalPosition, verticalPosition);
			}		
		}
		return null;
	}
}
