/*
 * Drives the menu-side components in the scene and checks what they change: dispatcher calls,
 * level locks and prefs, the active scene, the audio pause, sprites, language, camera fit and
 * input switches. Tests register handlers on the shared EventDispatcher and remove them again.
 * SceneTest's Dispose does not clear that dispatcher, so a handler left behind would fire in later
 * tests. Saved prefs and the kept LevelsManager are reset between tests. Within a test, the state
 * they hold carries across scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// The store page that the rate and share actions are expected to open or quote.
    /// </summary>
    const string StoreUrl = "https://play.google.com/store/apps/details?id=com.example.game";

    /// <summary>
    /// Level entries are appended in argument order, so GetLevel(0) is the first scene named.
    /// </summary>
    static LevelsManager Levels(params string[] scenes)
    {
        LevelsManager manager = Make<LevelsManager>();
        foreach (string scene in scenes)
        {
            manager.levels.Add(new LevelsManager.LevelData { scene = scene });
        }
        return manager;
    }

    [Fact]
    public void DispatcherRunsHandlersInOrderAndDelaysInGameTime()
    {
        List<string> calls = new List<string>();
        // The cast assumes IntegerArgs. This handler is removed before the argumentless delayed
        // dispatch, so it only sees the IntegerArgs dispatch.
        Action<EventArgs> first = args => calls.Add("first " + ((IntegerArgs)args).value);
        Action<EventArgs> second = args => calls.Add("second");
        EventDispatcher.Instance.AddEventHandler("test", first);
        EventDispatcher.Instance.AddEventHandler("test", second);
        // Handlers run synchronously, in the order they were added.
        EventDispatcher.Instance.Dispatch("test", new IntegerArgs(7));
        Assert.Equal(new[] { "first 7", "second" }, calls);

        EventDispatcher.Instance.RemoveEventHandler("test", first);
        Make<Bar>();
        // With a 1-second delay, 0.9 s of frames leaves the count at 2. Another 0.2 s (1.1 s in
        // all) passes the delay, and only the remaining handler adds its entry.
        EventDispatcher.Instance.DelayedDispatch("test", 1f);
        Frame(0.9f);
        Assert.Equal(2, calls.Count);
        Frame(0.2f);
        Assert.Equal(new[] { "first 7", "second", "second" }, calls);
        EventDispatcher.Instance.RemoveEventHandler("test", second);
    }

    [Fact]
    public void LevelsUnlockInTurnAndOneManagerIsKept()
    {
        LevelsManager levels = Levels("level01", "level02", "level03");
        // The second manager is destroyed, so Unity's null-style bool check on it is false. The
        // first one survives the scene load and stays as Instance.
        Assert.False(Make<LevelsManager>());
        SceneManager.LoadScene("levels");
        Assert.Same(levels, LevelsManager.Instance);
        Assert.True(levels);

        // No level is current yet, so the next one is the first.
        Assert.Equal("level01", levels.NextLevel.scene);
        // GetLevel takes an index, so level 1 is level02. Unlocking it records level02 as the last
        // unlocked scene, which makes it current and level03 next.
        Assert.True(levels.GetLevel(1).IsLocked);
        levels.GetLevel(1).IsLocked = false;
        Assert.False(levels.GetLevel(1).IsLocked);
        Assert.True(levels.GetLevel(2).IsLocked);
        Assert.Equal("level02", PrefsUtils.Instance.LastUnlocked);
        Assert.Equal("level02", levels.CurrentLevel.scene);
        Assert.Equal("level03", levels.NextLevel.scene);
        Assert.True(levels.HasNextLevel);

        // Unlocking the last level leaves no next level, and an index past the end gives null
        // rather than throwing.
        levels.GetLevel(2).IsLocked = false;
        Assert.Null(levels.NextLevel);
        Assert.False(levels.HasNextLevel);
        Assert.Null(levels.GetLevel(3));
    }

    [Fact]
    public void MenuPlaysTheCurrentLevelAndLinksToTheStore()
    {
        LevelsManager levels = Levels("level01", "level02");
        Menu menu = Make<Menu>();
        Frame();
        Assert.False(levels.GetLevel(0).IsLocked);

        menu.Rate();
        Assert.Contains("OpenURL: " + StoreUrl, Log);
        // Russian is switched on before sharing, so subject and body must come from the current
        // language table, with the store link formatted into the body.
        I18n.SetLang("ru");
        menu.Share();
        Assert.Contains("putExtra(android.content.Intent.EXTRA_SUBJECT, " + Russian.lang["share_subject"] + ")", Log);
        Assert.Contains("putExtra(android.content.Intent.EXTRA_TEXT, " + string.Format(Russian.lang["share_body"], StoreUrl) + ")", Log);

        menu.Levels();
        Assert.Equal("levels", SceneManager.GetActiveScene().name);

        List<string> events = new List<string>();
        Action<EventArgs> showBar = args => events.Add("showbar");
        Action<EventArgs> currentLevel = args => events.Add("currentlevel " + ((IntegerArgs)args).value);
        EventDispatcher.Instance.AddEventHandler("showbar", showBar);
        EventDispatcher.Instance.AddEventHandler("currentlevel", currentLevel);
        // The unlock is made while the levels scene is active; the new Menu stands for returning
        // to the menu. PlayCurrent then loads level02 and dispatches showbar before currentlevel
        // with index 1.
        levels.GetLevel(1).IsLocked = false;
        // Back in the menu, the progress is kept.
        menu = Make<Menu>();
        Frame();
        menu.PlayCurrent();
        // Handlers are removed before the asserts, so a failing assert cannot leave them on the
        // shared dispatcher.
        EventDispatcher.Instance.RemoveEventHandler("showbar", showBar);
        EventDispatcher.Instance.RemoveEventHandler("currentlevel", currentLevel);
        Assert.Equal("level02", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "showbar", "currentlevel 1" }, events);
    }

    [Fact]
    public void BarLoadsTheLevelsAfterHalfASecond()
    {
        int hidden = 0;
        Action<EventArgs> hideBar = args => hidden++;
        EventDispatcher.Instance.AddEventHandler("hidebar", hideBar);
        SceneManager.LoadScene("level01");
        Make<Bar>().Levels();
        // At 0.4 s the half-second delay has not passed, so the scene and the hidebar count are
        // unchanged. Another 0.2 s (0.6 s) passes it.
        Frame(0.4f);
        Assert.Equal("level01", SceneManager.GetActiveScene().name);
        Assert.Equal(0, hidden);
        Frame(0.2f);
        EventDispatcher.Instance.RemoveEventHandler("hidebar", hideBar);
        Assert.Equal("levels", SceneManager.GetActiveScene().name);
        Assert.Equal(1, hidden);
    }

    [Fact]
    public void SoundButtonFlipsTheSavedSoundAndTheAudioFollows()
    {
        // Sound starts off while audio is unpaused. The sprite is checked on enable, before any
        // frame, and the pause is checked only after a frame, when AudioEnabler has applied the
        // pref.
        PrefsUtils.Instance.Sound = false;
        AudioListener.pause = false;
        Make<AudioEnabler>();
        GameObject gameObject = Inactive("sound");
        Image image = gameObject.AddComponent<Image>();
        SoundButton button = gameObject.AddComponent<SoundButton>();
        button.soundOn = new Sprite();
        button.soundOff = new Sprite();
        gameObject.SetActive(true);
        Assert.Same(button.soundOff, image.sprite);
        Frame();
        Assert.True(AudioListener.pause);

        button.Click();
        Assert.True(PrefsUtils.Instance.Sound);
        Assert.False(AudioListener.pause);
        Assert.Same(button.soundOn, image.sprite);
        button.Click();
        Assert.False(PrefsUtils.Instance.Sound);
        Assert.True(AudioListener.pause);
        Assert.Same(button.soundOff, image.sprite);
    }

    [Fact]
    public void LanguageGoesBetweenEnglishAndRussian()
    {
        GameObject gameObject = new GameObject("flag");
        Image image = gameObject.AddComponent<Image>();
        ChangeLanguage language = gameObject.AddComponent<ChangeLanguage>();
        language.Rus = new Sprite();
        language.Eng = new Sprite();
        Frame();
        Assert.Same(language.Eng, image.sprite);

        language.Change();
        Assert.Equal("ru", I18n.GetCurrentLang());
        Assert.Same(language.Rus, image.sprite);
        Assert.Equal("Уровень 3", I18n.Get("level", 3));
        language.Change();
        Assert.Equal("en", I18n.GetCurrentLang());
        Assert.Same(language.Eng, image.sprite);

        // An unsupported language falls back to English text, and Change from it goes to English.
        I18n.SetLang("de");
        Assert.Equal("Level 3", I18n.Get("level", 3));
        language.Change();
        Assert.Equal("en", I18n.GetCurrentLang());
    }

    [Fact]
    public void CameraFitsTheScreenAndCapsY()
    {
        GameObject gameObject = new GameObject("camera");
        Camera camera = gameObject.AddComponent<Camera>();
        gameObject.AddComponent<CameraScaler>();
        Frame();
        Assert.Equal(17.067, camera.orthographicSize, 3);
        Assert.Equal(-10.667, gameObject.transform.position.y, 3);

        Screen.SetResolution(1920, 1080, true);
        Frame();
        Screen.SetResolution(1080, 1920, true);
        Assert.Equal(5.4, camera.orthographicSize, 3);
        Assert.Equal(0, gameObject.transform.position.y, 3);
    }

    [Fact]
    public void MouseClickIsSwitchedByEvents()
    {
        GameObject gameObject = new GameObject("input");
        MouseClick click = gameObject.AddComponent<MouseClick>();
        gameObject.AddComponent<MouseClickDisabler>();
        Frame();
        // Dispatching toggles the component's enabled flag at once, with no frame needed.
        Dispatch("disableMouseClick");
        Assert.False(click.enabled);
        Dispatch("enableMouseClick");
        Assert.True(click.enabled);
    }
}
