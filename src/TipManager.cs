/*
 * Every five seconds, hides all tips and shows one at random. Integer Random.Range excludes its
 * upper bound, so any index of Tips can be picked.
 */
using UnityEngine;

public class TipManager : MonoBehaviour
{
	public GameObject[] Tips;
	private float CurrentTime ;
	private float TimeInterval = 5.0f ;
	// Use this for initialization
	void Start ()
	{
		CurrentTime = TimeInterval;
		ResetTip();
	}
	
	// Update is called once per frame
	void Update ()
	{
		CurrentTime -= Time.smoothDeltaTime;
		if(CurrentTime <0.0f){
			ResetTip();
			CurrentTime = TimeInterval;
		}
	}
	private void ResetTip(){
		for(int i=0;i<Tips.Length;i++){
			Tips[i].active = false;
		}
		int k = Random.Range(0,Tips.Length);
		Tips[k].active = true;
	}
}
