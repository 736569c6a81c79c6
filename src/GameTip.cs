/*
 * Drops a tip banner from above the screen, holds it for steptime seconds, raises it out again and
 * deactivates it; Reset must run before each showing.
 */
using UnityEngine;

public class GameTip : MonoBehaviour {
	
	public Camera LookAtCamera;
	public GameObject Particles;
	
	public float Height;
	
	public bool ShowParticles;
	
	public float steptime;
	
	int step;
	float time;
	float top;
	
	GameObject CurrentParticle;

	// Use this for initialization
	void Start () {
	    Vector3 TopWorldPos = LookAtCamera.ScreenToWorldPoint(new Vector3(0,Screen.height,7));
		// top is the world y of the screen's top edge at depth 7, raised by 1000.
		top = TopWorldPos.y;
		top += 1000;
	}
	
	// Update is called once per frame
	void Update () {
		if (step == 0) {
			Vector3 pos = transform.localPosition;
			pos.y -= Time.smoothDeltaTime * 8f;
			// The banner stops with its centre Height/2 + 2 below top; with a Height of 4 that is
			// top - 4.
			if (pos.y <= top - Height/2f - 2f) {
				pos.y = top - Height/2f - 2f;
				step = 1;
			}
			transform.localPosition = pos;
		}else if (step == 1) {
			time -= Time.smoothDeltaTime;
			if (time <= 0) {
				step = 2;
			}
		}else if (step == 2) {
			Vector3 pos = transform.localPosition;
			pos.y += Time.smoothDeltaTime * 8f;
			if (pos.y >= top + Height/2f) {
				pos.y = top;
				step = 1;
				gameObject.SetActiveRecursively(false);
			}
			transform.localPosition = pos;
		}
	}
	
	public void Reset() {
		step = 0;
		time = steptime;
		CurrentParticle = null;
		transform.localPosition = new Vector3(0,top+Height/2f,7);
	}
}
