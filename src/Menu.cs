/*
 * Handles the main-menu buttons: starting the current level, opening the level list, and rating
 * and sharing the app, with analytics events logged for rating and sharing. Start unlocks the
 * first level whenever the menu starts. Share builds an Android send intent and launches it
 * through a chooser from Unity's current activity.
 */
using UnityEngine;

class Menu : MonoBehaviour {
    public void PlayCurrent() {
        SceneLoader.LoadScene(LevelsManager.Instance.CurrentLevel.scene);
        EventDispatcher.Instance.Dispatch("showbar");

        // select current level
        for (int i = 0, l = LevelsManager.Instance.levels.Count; i < l; i++) {
            var level = LevelsManager.Instance.levels[i];
            // Matches by scene name, not object identity, so the first level with the same scene
            // has its index sent as "currentlevel".
            if (level.scene == LevelsManager.Instance.CurrentLevel.scene) {
                EventDispatcher.Instance.Dispatch("currentlevel", new IntegerArgs(i));
                break;
            }
        }
    }

    private void Start() {
        LevelsManager.Instance.GetLevel(0).IsLocked = false;
    }

    public void Levels() {
        SceneLoader.LoadScene("levels");
    }

    public void Rate() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
        GoogleAnalytics.instance.LogEvent("menu", "rate");
    }

    public void Share() {
        // Uses Android Java interop, so these calls only work in an Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), I18n.Get("share_subject"));
        // The share body is formatted with the store link for this app's bundle identifier.
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), I18n.Get("share_body", "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier));

        // Get existing activity (unity activity)
        var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // Create intent chooser
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, I18n.Get("share_via"));

        // Start activity
        currentActivity.Call("startActivity", jChooser);

        GoogleAnalytics.instance.LogEvent("menu", "share");
    }
}
