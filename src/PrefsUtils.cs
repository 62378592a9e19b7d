using UnityEngine;

/// <summary>
/// The player's saved settings and progress, kept in PlayerPrefs.
/// </summary>
public class PrefsUtils {
	private static PrefsUtils instance;

	public static PrefsUtils Instance {
		get {
			if (instance == null) {
				instance = new PrefsUtils();
			}
			return instance;
		}
	}

	/// <summary>
	/// On until the player turns it off.
	/// </summary>
	public bool Sound {
		get { return PlayerPrefs.GetInt("sound", 1) == 1; }
		set {
			PlayerPrefs.SetInt("sound", value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public string LastUnlocked {
		get { return PlayerPrefs.GetString("lastUnlocked"); }
		set {
			PlayerPrefs.SetString("lastUnlocked", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Until a level is chosen, the current level is the last one unlocked.
	/// </summary>
	public string CurrentLevel {
		get { return PlayerPrefs.GetString("currentLevel", LastUnlocked); }
	}
}
