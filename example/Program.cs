// The host's part, which the engine plays in a device build: builds the menu scene as its scene file
// would, plays its frames, turns typed commands into the clicks and events that the scripts answer,
// and after each one prints a status line with what a player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The static fields hold components of the current menu scene; BuildMenu sets them all again, and
/// after another scene loads they refer to destroyed objects, which test false.
/// </summary>
class Program
{
    /// <summary>
    /// Game time per played frame, so 20 frames make one second of Time.time.
    /// </summary>
    const float FrameSeconds = 0.05f;
    const string Commands = "commands: play, levels, rate, share, sound, language, bar, ad, smaato, click, event NAME, wait SECONDS, screen W H, menu, quit";
    /// <summary>
    /// Commands that reach into menu-scene objects; Run refuses these while the menu is destroyed,
    /// but menu, event, wait and screen still run.
    /// </summary>
    static readonly string[] MenuCommands = { "play", "levels", "rate", "share", "sound", "language", "bar", "ad", "smaato", "click" };

    static Menu menu;
    static SoundButton soundButton;
    static Image soundImage;
    static ChangeLanguage language;
    static Image flagImage;
    static Camera camera;
    static MouseClick mouseClick;
    static GameObject adPanel;
    static AdRotator rotator;
    static PubNativeAd nativeAd;
    static GameObject smaatoPanel;
    static Bar bar;

    static void Main()
    {
        // Invariant culture keeps the 0.## numbers in the status line written with a dot, whatever
        // the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.bundleIdentifier = "com.example.game";
        BuildMenu();
        Console.WriteLine(Commands);
        Status();
        string line;
        // Input ends at the end of the stream or at quit, with surrounding spaces allowed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Empty entries are dropped, so repeated spaces are ignored, and a blank line gives no
            // words, an unknown command and the command list.
            if (Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                // One frame after each handled command lets the scripts' Start, resumed coroutines
                // and LateUpdate act on it before the status line is printed.
                Engine.PlayFrame(FrameSeconds);
                Status();
            }
            else
            {
                Console.WriteLine(Commands);
            }
        }
    }

    static bool Run(string[] words)
    {
        string command = words.Length > 0 ? words[0] : "";
        float number = 0;
        // hasNumber is false when the second word is missing or is not a number, as in wait x;
        // number then stays 0.
        bool hasNumber = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        // menu tests false once a scene load has destroyed it, for example after play; returning
        // true still plays a frame and prints the status.
        if (!menu && MenuCommands.Contains(command))
        {
            Console.WriteLine("The menu scene is not loaded: type menu.");
            return true;
        }
        switch (command)
        {
            case "play": menu.PlayCurrent(); return true;
            case "levels": menu.Levels(); return true;
            case "rate": menu.Rate(); return true;
            case "share": menu.Share(); return true;
            case "sound": soundButton.Click(); return true;
            case "language": language.Change(); return true;
            case "bar": bar.Levels(); return true;
            // The first time the panel turns on, its AdRotator wakes; turning the panel off drops
            // the coroutines owned by its components.
            case "ad": adPanel.SetActive(!adPanel.activeSelf); return true;
            case "smaato": smaatoPanel.SetActive(!smaatoPanel.activeSelf); return true;
            // Calls the native ad's click handler directly, whether or not its panel is shown.
            case "click": nativeAd.OnButtonClick(); return true;
            case "menu": BuildMenu(); return true;
            case "event":
                if (words.Length < 2) return false;
                // Only the second word is dispatched; any further words are ignored.
                EventDispatcher.Instance.Dispatch(words[1]);
                return true;
            case "wait":
                if (!hasNumber) return false;
                // wait 1 plays about 20 frames, one more or less from float rounding of the sum,
                // plus the frame that Main plays after it; zero or negative seconds play none
                // here.
                for (float played = 0; played < number; played += FrameSeconds)
                {
                    Engine.PlayFrame(FrameSeconds);
                }
                return true;
            case "screen":
                int width, height;
                // Both sizes must be whole numbers; the short-circuit returns before an unset
                // width or height is read.
                if (words.Length < 3 || !int.TryParse(words[1], out width) || !int.TryParse(words[2], out height)) return false;
                Screen.SetResolution(width, height, true);
                return true;
        }
        return false;
    }

    /// <summary>
    /// The menu scene's objects with their inspector values; the first frame runs every Start.
    /// </summary>
    static void BuildMenu()
    {
        // Loading first destroys every object not kept by DontDestroyOnLoad, sending OnDisable and
        // OnDestroy to the old scripts before the new objects exist.
        SceneManager.LoadScene("menu");
        LevelsManager levels = new GameObject("LevelsManager").AddComponent<LevelsManager>();
        // Twelve levels with two-digit names: 1 gives level01, 12 gives level12.
        for (int i = 1; i <= 12; i++)
        {
            levels.levels.Add(new LevelsManager.LevelData { scene = "level" + i.ToString("00") });
        }
        // Adding a component to an active object sends its Awake and OnEnable at once, so
        // components wake in the order they are added here, and Start waits for the frame at the
        // end.
        menu = new GameObject("Menu").AddComponent<Menu>();
        GameObject cameraObject = new GameObject("Main Camera");
        camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<CameraScaler>();

        // SoundButton reads its sprites in OnEnable, so they are set before the object wakes.
        GameObject sound = Inactive("Sound");
        soundImage = sound.AddComponent<Image>();
        soundButton = sound.AddComponent<SoundButton>();
        soundButton.soundOn = Placeholder("soundOn");
        soundButton.soundOff = Placeholder("soundOff");
        sound.SetActive(true);
        new GameObject("Audio").AddComponent<AudioEnabler>();

        GameObject flag = new GameObject("Language");
        flagImage = flag.AddComponent<Image>();
        // ChangeLanguage wakes as soon as it is added, before Rus and Eng are set; only its Start,
        // in the first frame, sees them.
        language = flag.AddComponent<ChangeLanguage>();
        language.Rus = Placeholder("Rus");
        language.Eng = Placeholder("Eng");

        GameObject ads = new GameObject("Ads");
        ads.AddComponent<FacebookAd>();
        ads.AddComponent<SmaatoAd>();
        ads.AddComponent<MyTargetAd>();
        // AdPanel stays inactive, so AdRotator does not wake until the ad command shows it, by
        // which time FbNative and PubNative are assigned.
        adPanel = Inactive("AdPanel");
        rotator = adPanel.AddComponent<AdRotator>();
        rotator.FbNative = Inactive("FbNative");
        rotator.PubNative = Inactive("PubNative");
        // PubNativeAd sits on an inactive object, so all of its fields below are set before it can
        // wake.
        nativeAd = rotator.PubNative.AddComponent<PubNativeAd>();
        nativeAd.title = new GameObject("Title").AddComponent<Text>();
        nativeAd.socialContext = new GameObject("Description").AddComponent<Text>();
        nativeAd.iconImage = new GameObject("Icon").AddComponent<Image>();
        nativeAd.coverImage = new GameObject("Cover").AddComponent<Image>();
        nativeAd.callToAction = new GameObject("CallToActionText").AddComponent<Text>();
        nativeAd.callToActionButton = new GameObject("CallToAction").AddComponent<Button>();
        smaatoPanel = Inactive("SmaatoPanel");
        smaatoPanel.AddComponent<SmatoEnabler>();

        GameObject input = new GameObject("Input");
        mouseClick = input.AddComponent<MouseClick>();
        input.AddComponent<MouseClickDisabler>();
        bar = new GameObject("Bar").AddComponent<Bar>();
        // This frame sends Start to each live behaviour, then LateUpdate.
        Engine.PlayFrame(FrameSeconds);
    }

    /// <summary>
    /// The object is deactivated while it holds only its Transform, so no messages are sent;
    /// components added later wait for SetActive(true).
    /// </summary>
    static GameObject Inactive(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    // A blank placeholder for the art.
    static Sprite Placeholder(string name)
    {
        // A 1x1 texture and rect, so SpriteSize shows 1x1 until another sprite replaces this one.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1, TextureFormat.RGBA32, false), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static void Status()
    {
        LevelsManager levels = LevelsManager.Instance;
        LevelsManager.LevelData current = levels.CurrentLevel;
        // Only objects that still exist and are active are named; rotator is checked first because
        // after a scene load it is destroyed and its fields are not read.
        string[] activeAds = new[] { adPanel, rotator ? rotator.FbNative : null, rotator ? rotator.PubNative : null, smaatoPanel }
            .Where(o => o && o.activeSelf).Select(o => o.name).ToArray();
        Console.WriteLine(
            $"[{SceneManager.GetActiveScene().name}] audio {(AudioListener.pause ? "paused" : "on")} | sound {SpriteName(soundImage)}" +
            $" | flag {SpriteName(flagImage)} lang {I18n.GetCurrentLang()}" +
            $" | camera {(camera ? $"{camera.orthographicSize:0.##} y {camera.transform.position.y:0.##}" : "-")}" +
            $" | mouse click {(mouseClick ? (mouseClick.enabled ? "on" : "off") : "-")}" +
            $" | ads [{string.Join(", ", activeAds)}]" +
            $" | native {(nativeAd ? $"'{nativeAd.title.text}' '{nativeAd.socialContext.text}' '{nativeAd.callToAction.text}' icon {SpriteSize(nativeAd.iconImage)} cover {SpriteSize(nativeAd.coverImage)}" : "-")}" +
            $" | level {(current == null ? "-" : current.scene)} next {(current == null || levels.NextLevel == null ? "-" : levels.NextLevel.scene)}");
    }

    static string SpriteName(Image image)
    {
        // Gives - for a destroyed image or for one without a sprite.
        return image && image.sprite ? image.sprite.name : "-";
    }

    static string SpriteSize(Image image)
    {
        // For a placeholder sprite this gives 1x1.
        return image && image.sprite ? image.sprite.rect.width + "x" + image.sprite.rect.height : "-";
    }
}
