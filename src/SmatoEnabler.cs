/*
 * Dispatches showSmaatoAd when this object is enabled and hideSmaatoAd when it is disabled.
 */
using UnityEngine;

public class SmatoEnabler : MonoBehaviour {

	void OnEnable()
	{
		EventDispatcher.Instance.Dispatch ("showSmaatoAd");
	}

	void OnDisable()
	{	
		EventDispatcher.Instance.Dispatch ("hideSmaatoAd");
	}
}
