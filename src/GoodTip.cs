/*
 * Fades the goodTip material in over about a second, then out four times as fast, and deactivates
 * this object; Reset restarts it from transparent.
 */
using UnityEngine;

public class GoodTip : MonoBehaviour {
	
	public Camera LookAtCamera;
	public GameObject goodTip;
	
	public float Height;
	
	int step;
	
	float time;
	
	float top;
	
	// Use this for initialization
	void Start () {
		Vector3 TopWorldPos = LookAtCamera.ScreenToWorldPoint(new Vector3(0,Screen.height,7));
		top = TopWorldPos.y;
		// Uses the same top as GameTip, the screen top at depth 7 raised by 1000, and places the
		// object half its Height above it.
		top += 1000;
		transform.localPosition = new Vector3(0,top+Height/2f,7);
	}
	
	// Update is called once per frame
	void Update () {
		if(step == 0) {
			Color color = goodTip.renderer.material.color;
			color.a += Time.smoothDeltaTime;
			goodTip.renderer.material.color = color;
			if (color.a >= 1f) {
				step = 1;
			}
		}else if(step == 1) {
			Color color = goodTip.renderer.material.color;
			color.a -= Time.smoothDeltaTime * 4;
			goodTip.renderer.material.color = color;
			if (color.a <= 0) {
				gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public void Reset() {
		step = 0;
		transform.localPosition = new Vector3(0,top+Height/2f,7);
		Color color = goodTip.renderer.material.color;
		color.a = 0f;
		goodTip.renderer.material.color = color;
	}
}
