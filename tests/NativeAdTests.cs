/*
 * Runs PubNativeAd against a local HTTP listener and checks what the ad view shows and which
 * requests it made. The constructor binds the listener to a free loopback port and puts its base
 * address in WWW_HOST. Serve answers requests on a background task and records each path and
 * query. Dispose clears the variable and closes the listener. The test swaps the native field
 * between an empty ad list and a file's contents, driving the view first through its empty state
 * and then through its filled one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// PubNativeAd against a server on loopback that answers as the IP service and the ad network do,
/// from the ad server stand-in's folder, with WWW_HOST pointed at it.
/// </summary>
public class NativeAdTests : SceneTest
{
    static readonly string folder = Path.Combine(AppContext.BaseDirectory, "adserver");
    readonly HttpListener server = new HttpListener();
    readonly List<string> requests = new List<string>();
    /// <summary>
    /// Body returned for the native ads endpoint. The server task reads it and the test replaces it
    /// between activations.
    /// </summary>
    string native = "{\"ads\": []}";

    public NativeAdTests()
    {
        // Port 0 makes the OS pick a free port. The probe listener is stopped so HttpListener can
        // bind that same port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string host = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        server.Prefixes.Add(host + "/");
        server.Start();
        Environment.SetEnvironmentVariable("WWW_HOST", host);
        Task.Run(Serve);
    }

    public override void Dispose()
    {
        base.Dispose();
        Environment.SetEnvironmentVariable("WWW_HOST", null);
        server.Close();
    }

    async Task Serve()
    {
        while (server.IsListening)
        {
            HttpListenerContext context = await server.GetContextAsync();
            string path = context.Request.Url.AbsolutePath;
            // Appends come from the background server task, so they are locked.
            lock (requests) requests.Add(context.Request.Url.PathAndQuery);
            // The root path answers with the loopback address, the native endpoint returns the
            // current native field, and any other path is read from the folder by file name.
            byte[] body = path == "/" ? Encoding.UTF8.GetBytes("127.0.0.1")
                : path == "/api/partner/v2/promotions/native" ? Encoding.UTF8.GetBytes(native)
                : File.ReadAllBytes(Path.Combine(folder, path.TrimStart('/')));
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
    }

    [Fact]
    public void NativeAdIsFilledFromTheAdServerAndOpensItsClickUrl()
    {
        GameObject view = Inactive("PubNative");
        PubNativeAd ad = view.AddComponent<PubNativeAd>();
        ad.title = Make<Text>();
        ad.socialContext = Make<Text>();
        ad.callToAction = Make<Text>();
        ad.iconImage = Make<Image>();
        ad.coverImage = Make<Image>();
        ad.title.text = "before";
        view.SetActive(true);
        // Two frames let both requests complete. The empty ad list leaves the title untouched, and
        // the second recorded request is the native call.
        Frame();
        Frame();
        Assert.Equal("before", ad.title.text);
        Assert.StartsWith("/api/partner/v2/promotions/native?", requests[1]);
        Assert.Contains("&no_user_id=1&", requests[1]);
        Assert.Equal(2, requests.Count);

        // Reactivating the view requests again, now with a filled response. The three frames cover
        // the two calls at requests 2 and 3 and then the icon, cover and beacon fetches, which
        // come from request 4 onward in that order.
        native = File.ReadAllText(Path.Combine(folder, "native.json"));
        view.SetActive(false);
        view.SetActive(true);
        Frame();
        Frame();
        Frame();
        Assert.Equal("Blank Puzzle", ad.title.text);
        Assert.Equal("A placeholder ad from the ad server's stand-in", ad.socialContext.text);
        Assert.Equal("INSTALL", ad.callToAction.text);
        Assert.Equal(new[] { 80f, 80f }, new[] { ad.iconImage.sprite.rect.width, ad.iconImage.sprite.rect.height });
        Assert.Equal(new[] { 1200f, 627f }, new[] { ad.coverImage.sprite.rect.width, ad.coverImage.sprite.rect.height });
        Assert.Equal(new[] { "/icon.png", "/cover.png", "/beacon" }, requests.Skip(4));

        ad.OnButtonClick();
        Assert.Contains("OpenURL: https://ads.example.com/click", Log);
        // Deactivating clears every text and drops both sprites.
        view.SetActive(false);
        Assert.Equal("", ad.title.text);
        Assert.Equal("", ad.socialContext.text);
        Assert.Null(ad.iconImage.sprite);
        Assert.Null(ad.coverImage.sprite);
    }
}
