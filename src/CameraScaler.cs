/*
 * Each frame, sets the orthographic camera size from the screen's height-to-width ratio and moves
 * the camera vertically to match.
 */
using UnityEngine;

public class CameraScaler : MonoBehaviour {
	void LateUpdate () {
		float multipliers = (float)Screen.height / Screen.width; // 1920/1080=1.777
		Camera c = GetComponent<Camera>();
		c.orthographicSize = multipliers * 9.6f;
		float min = c.orthographicSize - 5.4f;
		float max = 1;
		float y = max - min;
		if(y > min) y = min;
		Vector3 v = transform.position;
		v.y = y;
		transform.position = v;
	}
}
