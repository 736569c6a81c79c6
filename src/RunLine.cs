/*
 * Keeps this object centred in mainCamera's view and scaled to the screen width. It flickers three
 * line objects on a 0.2 second cycle while speed lines apply. They apply in the Normal state
 * beyond AppConfigs.RunLight_Meters, or in any state under 30 meters. Otherwise all three lines
 * are hidden. The world width of the screen is measured once, on the first Update while Scale is
 * still 0.
 */
using UnityEngine;

public class RunLine : MonoBehaviour {
	public SystemControl SystemControlCmp;
	public Camera mainCamera;
	
	public GameObject Line1;
	public GameObject Line2;
	public GameObject Line3;
	
	private Vector3 positionLeft;
	private Vector3 positionRight;
	private float Scale;
	private float currentTime;
	private float meter;
	
	// Use this for initialization
	void Start () {
		Vector3 pos = mainCamera.WorldToScreenPoint(transform.position);
		pos.x = Screen.width/2;
		pos.y = Screen.height/2;
		pos = mainCamera.ScreenToWorldPoint(pos);
		transform.position = pos;
		Line1.SetActiveRecursively(false);
		Line2.SetActiveRecursively(false);
		Line3.SetActiveRecursively(false);
		meter = AppConfigs.RunLight_Meters;
	}
	
	// Update is called once per frame
	void Update () {
		// This keeps the object's current depth and moves only x and y to the screen centre.
		Vector3 pos = mainCamera.WorldToScreenPoint(transform.position);
		pos.x = Screen.width/2;
		pos.y = Screen.height/2;
		// The clock keeps running even while the lines are hidden, so the flicker resumes at
		// whatever slot it has reached.
		currentTime += Time.deltaTime;
		if ((SystemControlCmp.CurrentState == GameState.Normal&&SystemControlCmp.Statics3dIns.CurrentMeter>meter)||
			SystemControlCmp.Statics3dIns.CurrentMeter<30){
			// The flicker steps through 0.05 s slots: Line1, then Line2, then Line3, then Line1
			// and Line2 together. A frame at or past 0.2 s resets the clock and leaves the lines
			// as they were.
			if(currentTime<0.05f){
				Line1.SetActiveRecursively(true);
				Line2.SetActiveRecursively(false);
				Line3.SetActiveRecursively(false);
			}
			else if(currentTime < 0.1f){
				Line1.SetActiveRecursively(false);
				Line2.SetActiveRecursively(true);
				Line3.SetActiveRecursively(false);
			}
			else if(currentTime < 0.15f){
				Line1.SetActiveRecursively(false);
				Line2.SetActiveRecursively(false);
				Line3.SetActiveRecursively(true);
			}
			else if(currentTime < 0.2f){
				Line1.SetActiveRecursively(true);
				Line2.SetActiveRecursively(true);
				Line3.SetActiveRecursively(false);
			}
			else{
				currentTime = 0;
			}
		}else{
			Line1.SetActiveRecursively(false);
			Line2.SetActiveRecursively(false);
			Line3.SetActiveRecursively(false);
		}
		
		if (Scale == 0)
		{
			positionLeft.x = 0;
			positionLeft.y = Screen.height /2;
			positionRight.x = Screen.width;
			positionRight.y = Screen.height/2;
			positionLeft.z = pos.z;
			positionRight.z = pos.z;
			
			positionLeft = mainCamera.ScreenToWorldPoint(positionLeft);
			positionRight = mainCamera.ScreenToWorldPoint(positionRight);
			
			// Scale is the world distance between the left and right screen edges at this depth.
			// Height follows the aspect ratio; for example, Scale 10 on an 800 × 480 screen gives
			// 10 × 480 / 800 = 6.
			Scale = positionRight.x-positionLeft.x;
		}
		
		Vector3 scale = transform.localScale;
		scale.x = Scale;
		scale.y = Scale * Screen.height / Screen.width;
		pos = mainCamera.ScreenToWorldPoint(pos);
		transform.localScale = scale;
		transform.position = pos;
	}
}
