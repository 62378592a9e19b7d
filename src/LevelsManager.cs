/*
 * Keeps one persistent list of levels, each a scene name and a preview sprite. It answers which
 * level is current, last unlocked or next by matching scene names against values stored in
 * PrefsUtils. Awake makes the first instance the static Instance and keeps it across scene loads,
 * destroying any later copy. Each level's lock state lives in PlayerPrefs under its scene name.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using System.Collections.Generic;
public class LevelsManager : MonoBehaviour
{
	private static LevelsManager instanceRef;

	public List<LevelData> levels = new List<LevelData>();

	private LevelsManager() {}
	
	public int LevelsCount {
		get { return levels.Count; }
	}

	public LevelData GetLevel(int index)
	{
		// An index at or past Count gives null.
		if (index < levels.Count) {
			return levels[index];
		}else{
			return null;
		}
	}

	public LevelData CurrentLevel {
		get { return levels.FirstOrDefault(o => o.scene == PrefsUtils.Instance.CurrentLevel); }
	}

	public LevelData LastUnlockedLevel {
		get { return levels.FirstOrDefault(o => o.scene == PrefsUtils.Instance.LastUnlocked); }
	}

	/// <summary>
	/// If the current scene is not in the list, the index is -1, so this checks index 0, which is
	/// true for any non-empty list; NextLevel then returns the first level.
	/// </summary>
	public bool HasNextLevel {
		get { return Exists(GetIndexOfCurrentScene() + 1); }
	}

	public int GetIndexOfCurrentScene() {
		// Pairs each level with its position, takes the first whose scene equals the current
		// level, and yields -1 when none match.
		return levels.Select((data, index) => new {data, index})
			.FirstOrDefault(o =>  o.data.scene == PrefsUtils.Instance.CurrentLevel)
			?.index ?? -1;
	}

	public LevelData NextLevel {
		get {
			if (Exists(GetIndexOfCurrentScene() + 1))
				return  levels[GetIndexOfCurrentScene() + 1];
			else {
				return null;
			}
		}
	}

	public bool Exists(int index) {
		return index < levels.Count;
	}

	public static LevelsManager Instance {
		get { return instanceRef; }
	}
	
	private void Awake()
	{
		if (instanceRef == null) {
			instanceRef = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			print ("d3");
			Destroy (this.gameObject);
			print ("d4");
		}
	}

	[Serializable]
	public class LevelData
	{
		public string scene;

		public Sprite preview;

		public bool IsLocked { 
			// A missing key reads as 1, so a level counts as locked until a 0 is stored for its
			// scene.
			get { return PlayerPrefs.GetInt (scene, 1) == 1; }
			set {
				// Only unlocking a locked level updates LastUnlocked. Locking a level, or unlocking
				// one that is already unlocked, leaves it unchanged.
				bool unlocking = value == false && IsLocked;
				PlayerPrefs.SetInt (scene, value ? 1 : 0);
				PlayerPrefs.Save ();
				if(unlocking) PrefsUtils.Instance.LastUnlocked = scene;
			}
		}
		
		public void Load()
		{
			SceneManager.LoadScene(scene);
		}
	}
}
