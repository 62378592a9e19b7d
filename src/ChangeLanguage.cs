/*
 * Cycles the UI language through a fixed list on each Change call and shows the current language's
 * flag, reading and setting it through I18n.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeLanguage : MonoBehaviour {
    private Image image;

    public Sprite Rus; // ru
    public Sprite Eng; // en

    private List<string> langs = new List<string> { "ru", "en" };

    // Use this for initialization
    private void Start() {
        image = GetComponent<Image>();

        chooseFlag();
    }

    public void Change() {
        var current = I18n.GetCurrentLang();
        int index;

        for (index = 0; index < langs.Count; index++) {
            if (langs[index] == current) {
                break;
            }
        }

        index += 1;

        // Modulo wraps past the end: "en" gives 2 % 2 = 0, "ru"; an unlisted language ends the
        // loop at 2, so 3 % 2 = 1 picks "en".
        var lang = langs[index % langs.Count];

        I18n.SetLang(lang);

        chooseFlag();

        GoogleAnalytics.instance.LogEvent("menu", "change language");
    }

    private void chooseFlag() {
        var lang = I18n.GetCurrentLang();

        if (lang == "ru") {
            image.sprite = Rus;
        }
        else {
            image.sprite = Eng;
        }
    }
}
