/*
 * Pulses a warning while SystemControl's left catcher is active and hides it otherwise, by cycling
 * its _TintColor alpha through fade in, hold and fade out.
 */
using UnityEngine;

public class CatcherWarning : MonoBehaviour {

	int step;
	
	float currentAlpha;
	
	float speed = 1;
	
	float time;
	
	float speeda = 0.1f;

	// Use this for initialization
	void Start () {
		SetGameObjectAlpha(gameObject,0);
		currentAlpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
	    if (SystemControl.Instance.CatcherLeft.active == false) {
			SetGameObjectAlpha(gameObject,0f);
		}else {
			if (step == 0) {
				// Speed grows by 0.1 each frame, so the fade in quickens: 1, 1.1, 1.2 and so on
				// per second.
				currentAlpha += Time.smoothDeltaTime * speed;
				if (currentAlpha > 1f) {
					currentAlpha = 1f;
					step = 1;
				}
				speed = speed + speeda;
			}else if (step == 1) {
				// time starts at zero and nothing here raises it, so once it is negative this hold
				// lasts a single frame.
				time -= Time.smoothDeltaTime;
				if (time <0) {
					step = 2;
				}
			}else if (step == 2) {
				currentAlpha -= Time.smoothDeltaTime * speed;
				if (currentAlpha <= 0.01f) {
					currentAlpha = 0f;
					step = 0;
					speed =1;
				}
				speed =  speed - speeda*1.2f;
				if (speed < 1f) {
					speed = 1;
				}
			}
			SetGameObjectAlpha(gameObject,currentAlpha);
		}
	}

	void SetGameObjectAlpha(GameObject go,float alphaValue) {
		Color color = go.renderer.material.GetColor("_TintColor");
		if (color.a != alphaValue) {
			color.a = alphaValue;
			go.renderer.material.SetColor("_TintColor",color);
		}
	}
}
