using UnityEngine;

public class AutoFit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float cameraX = Screen.width;
		float cameraY = Screen.height;
		Vector3 pos = transform.localScale;
		// Both axes scale by width over 320 so the aspect ratio is kept; a 640-pixel-wide screen
		// doubles the scale.
		pos.x = cameraX / 320f * pos.x;
		pos.y = cameraX / 320f * pos.y;
		transform.localScale = pos;
	}
}
