/*
 * Pauses or resumes all game audio through AudioListener.pause. It starts from the saved sound
 * preference in Start, then follows the soundOff and soundOn events until the object is destroyed.
 */
using UnityEngine;

public class AudioEnabler : MonoBehaviour, IEventListener {
	
	public void AddEventHandlers()
	{
		EventDispatcher.Instance.AddEventHandler ("soundOff", OnSoundOff);
		EventDispatcher.Instance.AddEventHandler ("soundOn", OnSoundOn);
	}
	
	public void RemoveEventHandlers()
	{
		EventDispatcher.Instance.RemoveEventHandler ("soundOff", OnSoundOff);
		EventDispatcher.Instance.RemoveEventHandler ("soundOn", OnSoundOn);
	}
	
	void Start()
	{
		AddEventHandlers ();
		// pause is the opposite of the Sound preference, so a true preference lets audio play.
		AudioListener.pause = !PrefsUtils.Instance.Sound;
	}
	
	void OnDestroy()
	{
		RemoveEventHandlers ();
	}
	
	private void OnSoundOff( System.EventArgs args)
	{
		AudioListener.pause = true;
	}
	
	private void OnSoundOn( System.EventArgs args)
	{
		AudioListener.pause = false;
	}
}
