using UnityEngine;

/// <summary>
/// Takes the player's clicks while enabled; MouseClickDisabler switches it.
/// </summary>
public class MouseClick : MonoBehaviour {
}
