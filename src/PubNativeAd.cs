/*
 * Fills a native ad panel each time it is enabled. When the network is available, it looks up the
 * public IP and requests one promotion from the PubNative API, passing device details as query
 * parameters. It then puts the first ad's title, description, call-to-action text and images into
 * the UI fields. Once the cover image loads without error, the ad's first beacon URL is requested
 * to confirm the impression, and the button opens the ad's click URL. Disabling the panel clears
 * the images and texts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

[RequireComponent (typeof(RectTransform))]
[RequireComponent (typeof(CanvasRenderer))]
public class PubNativeAd : MonoBehaviour {
	[Header("Text:")]
	public UnityEngine.UI.Text title;
	public UnityEngine.UI.Text socialContext;

	[Header("Images:")]
	public UnityEngine.UI.Image coverImage;
	public UnityEngine.UI.Image iconImage;

	[Header("Buttons:")]
	public UnityEngine.UI.Text callToAction;
	public UnityEngine.UI.Button callToActionButton;
	/// <summary>
	/// Set from the first ad in Processjson and used later by the button and the impression beacon.
	/// </summary>
	string click_url;
	string confirm_url;
	/// <summary>
	/// Stays empty if the IP lookup fails and is then sent as an empty ip parameter.
	/// </summary>
	string ipaddress = string.Empty;

	private void OnEnable()
	{
		// With no network nothing is requested, so the panel keeps the empty fields left by
		// OnDisable.
		if(! NetworkInterface.GetIsNetworkAvailable())
		{
			return;
		}
		StartCoroutine(Request());
	}

	void OnDisable()
	{
		iconImage.sprite = null;
		coverImage.sprite = null;
		socialContext.text = string.Empty;
		title.text = string.Empty;
	}

	IEnumerator Request()
	{
		WWW www = new WWW("https://api.ipify.org");
		yield return www;
		if (www.error == null)
		{
			ipaddress = www.text;
			Debug.Log("ip: " + ipaddress);
		}
		else
		{
			Debug.Log("IP error: " + www.error);
		}
		// QueryString joins values without escaping, so only the device model and user agent are
		// escaped here.
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("app_token", "YOUR_PUBNATIVE_APP_TOKEN");
		parameters.Add("bundle_id", Application.bundleIdentifier);
		string adid = GetAdvertisingId();
		// An empty advertising id sends no_user_id=1 in place of the id.
		if(adid.Length > 0)
		{
			parameters.Add("android_advertiser_id", adid);
		}
		else
		{
			parameters.Add("no_user_id", 1);
		}
		parameters.Add("icon_size", "80x80");
		parameters.Add("banner_size", "1200x627");
		parameters.Add("os", "android");
		parameters.Add("os_version", GetOsVersion());
		parameters.Add("device_model", WWW.EscapeURL(SystemInfo.deviceModel));
		parameters.Add("user_agent", WWW.EscapeURL(GetUserAgent()));
		parameters.Add("server_integration", 1);
		parameters.Add("ip", ipaddress);
		string url = "https://api.pubnative.net/api/partner/v2/promotions/native?" + QueryString(parameters);
		// The app token is replaced by *** so it does not appear in the log.
		Debug.Log("url: " + url.Replace((string)parameters["app_token"], "***"));
		www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			Processjson(www.text);
		} else {
			Debug.Log("ERROR: " + www.error);
		}
	}

	/// <summary>
	/// Same lookup as the first step of Request, storing the result in ipaddress.
	/// </summary>
	IEnumerator GetIP()
	{
		WWW www = new WWW("https://api.ipify.org");
		yield return www;
		if (www.error == null)
		{
			ipaddress = www.text;
			Debug.Log("ip: " + ipaddress);
		}
		else
		{
			Debug.Log("IP error: " + www.error);
		}
	}

	/// <summary>
	/// Returns the first IPv4 address among the host's DNS entries, or an empty string when there
	/// is none.
	/// </summary>
	string GetLocalIPAddress()
	{
		IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
		foreach (IPAddress ip in host.AddressList)
		{
			if (ip.AddressFamily == AddressFamily.InterNetwork)
			{
				return ip.ToString();
			}
		}
		Debug.LogError("cant find local ip address");
		return String.Empty;
	}

	string GetAdvertisingId()
	{
		string adid = string.Empty;
		// Looks up a Java helper class named after the app's bundle identifier and calls its
		// static getId.
		using (AndroidJavaClass adIdClient = new AndroidJavaClass(Application.bundleIdentifier + ".AdvertisingIdClientInfo"))
		{
			if(adIdClient != null)
			{
				adid = adIdClient.CallStatic<string>("getId");
			}			
		}
		return adid;
	}

	string GetOsVersion()
	{
		// The helper's getOsVersion result replaces this starting value.
		string version = "4.4.4";
		using (AndroidJavaClass adIdClient = new AndroidJavaClass(Application.bundleIdentifier + ".AdvertisingIdClientInfo"))
		{
			if(adIdClient != null)
			{
				version = adIdClient.CallStatic<string>("getOsVersion");
			}			
		}
		return version;
	}

	public static void InitAdvertisingId()
	{
		using (AndroidJavaClass adIdClient = new AndroidJavaClass(Application.bundleIdentifier + ".AdvertisingIdClientInfo"))
		{
			if(adIdClient != null)
			{
				adIdClient.CallStatic("initId");
			}			
		}
	}

	string GetUserAgent()
	{
		string useragent = string.Empty;
		using (AndroidJavaClass systemClient = new AndroidJavaClass("java.lang.System"))
		{
			if(systemClient != null)
			{
				// Reads the Java http.agent system property, the platform's default HTTP user
				// agent string.
				useragent = systemClient.CallStatic<string>("getProperty", "http.agent");
			}			
		}
		return useragent;
	}

	void Processjson(string data)
	{
		var N=SimpleJSON.JSON.Parse(data);
		
		// Only the first ad is used; an empty ads array leaves the panel unchanged.
		SimpleJSON.JSONArray ads = N["ads"].AsArray;
		if(ads.Count == 0)
		{
			return;
		}

		var ad = ads[0];
		click_url = ad["click_url"];
		// The first beacon's url becomes the target that ConfirmImpression requests.
		confirm_url = ad["beacons"][0]["url"];

		title.text = ad["title"];
		StartCoroutine (LoadIconImage(ad["icon_url"])); 
		StartCoroutine (LoadCoverImage(ad["banner_url"]));
		callToAction.text = ad["cta_text"];
		socialContext.text = ad["description"];
		Debug.Log(N.ToString());
	}

	IEnumerator ConfirmImpression(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			Debug.Log("confirm: " + www.text);
		}
		else
		{
			Debug.Log("confirm error: " + www.error);
		}
	}

	/// <summary>
	/// Joins pairs as key=value with &amp;, in the dictionary's enumeration order; for example, a=1
	/// and b=x give "a=1&amp;b=x".
	/// </summary>
	public static string QueryString(IDictionary<string, object> dict)
	{
		List<string> items = new List<string>();
		foreach (KeyValuePair<string, object> kvp in dict)
			items.Add(kvp.Key + "=" + kvp.Value);
		return string.Join("&", items.ToArray());
	}

	public IEnumerator LoadIconImage(string url)
	{
		Texture2D tex;
		// LoadImageIntoTexture resizes this 4x4 placeholder to the downloaded image's size.
		tex = new Texture2D(4, 4, TextureFormat.RGBA32, false);
		WWW www = new WWW(url);
		yield return www;	
		
		www.LoadImageIntoTexture(tex);	
		// The icon is applied whenever the texture exists, while the cover below checks for a
		// download error instead.
		if( tex ){
			iconImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}
	}

	public IEnumerator LoadCoverImage(string url)
	{
		Texture2D tex;
		tex = new Texture2D(4, 4, TextureFormat.RGBA32, false);
		WWW www = new WWW(url);
		yield return www;	
		
		www.LoadImageIntoTexture(tex);	
		// The impression is confirmed only after the cover image downloads without error.
		if( www.error == null ){
			coverImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			StartCoroutine(ConfirmImpression(confirm_url));
		}
	}

	public void OnButtonClick()
	{
		Application.OpenURL(click_url);
	}
}
