/*
 * Scales x and y once at start by screen width over 320, so a 640-wide screen doubles them; z
 * stays.
 */
using UnityEngine;

public class AutoFit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float screenWidth = Screen.width;
		Vector3 scale = transform.localScale;
		scale.x = screenWidth / 320f * scale.x;
		scale.y = screenWidth / 320f * scale.y;
		transform.localScale = scale;
	}
}
