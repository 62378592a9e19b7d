/*
 * Toggles the PrefsUtils sound flag; on enable and on each click it broadcasts "soundOn" or
 * "soundOff" and sets the matching icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour {
    public Sprite soundOn;
    public Sprite soundOff;

    private Image image;

    /// <summary>
    /// Broadcasting on enable lets listeners pick up the saved setting whenever the button appears,
    /// not only after a click.
    /// </summary>
    private void OnEnable() {
        image = GetComponent<Image>();

        Dispatch();
        UpdateImage();
    }

    public void Click() {
        PrefsUtils.Instance.Sound = !PrefsUtils.Instance.Sound;

        Dispatch();
        UpdateImage();

        GoogleAnalytics.instance.LogEvent("menu", "sound");
    }

    private void Dispatch() {
        if (PrefsUtils.Instance.Sound) {
            EventDispatcher.Instance.Dispatch("soundOn");
        }
        else {
            EventDispatcher.Instance.Dispatch("soundOff");
        }
    }

    private void UpdateImage() {
        image.sprite = PrefsUtils.Instance.Sound ? soundOn : soundOff;
    }
}
