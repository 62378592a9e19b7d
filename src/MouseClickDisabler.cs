using UnityEngine;

public class MouseClickDisabler : MonoBehaviour, IEventListener {
	private MouseClick mouseClick;

	private void Start()
	{
		AddEventHandlers ();
		// If there is no MouseClick on this object, the enable and disable events have no effect.
		mouseClick = GetComponent<MouseClick> ();
	}
	
	void OnDestroy()
	{
		RemoveEventHandlers ();
	}
	
	public void AddEventHandlers()
	{
		EventDispatcher.Instance.AddEventHandler ("enableMouseClick", OnEnableMouse);
		EventDispatcher.Instance.AddEventHandler ("disableMouseClick", OnDisableMouse);
	}
	
	public void RemoveEventHandlers()
	{
		EventDispatcher.Instance.RemoveEventHandler ("enableMouseClick", OnEnableMouse);
		EventDispatcher.Instance.RemoveEventHandler ("disableMouseClick", OnDisableMouse);
	}

	private void OnEnableMouse( System.EventArgs args)
	{
		if (mouseClick != null) {
			mouseClick.enabled = true;
		}
	}
	
	private void OnDisableMouse( System.EventArgs args)
	{
		if (mouseClick != null) {
			mouseClick.enabled = false;
		}
	}
}
