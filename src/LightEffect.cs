/*
 * Flashes a light on a timer. After each countdown of interval seconds, intensity rises by 5 per
 * second up to maxIntensity, then falls back to zero.
 */
using UnityEngine;

public class LightEffect : MonoBehaviour {

	public  Light  light;
	public  float  interval;
	public  float  maxIntensity;
	private  float  currentinterval;
	private int direction=0;
	private bool animstart=false;
	// Use this for initialization
	void Start () {
		light.intensity = 0;
		currentinterval = interval;
	}
	
	// Update is called once per frame
	void Update () {
		if(currentinterval >0){
			currentinterval -= Time.smoothDeltaTime;
			if(currentinterval <=0.0f){
				direction = 1;
				// The countdown restarts at once, so the next flash is timed from the start of
				// this one.
				currentinterval = interval;
				animstart = true;
			}
		}
		if(animstart){
			light.intensity = light.intensity + Time.smoothDeltaTime * direction * 5;
			if(light.intensity >= maxIntensity){
				direction = -1;
			}else if(light.intensity <= 0.0f){
				animstart = false;
			}
		}
		
	}
}
