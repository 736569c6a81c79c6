/*
 * Plays a looping run while RandomMap loads in the background. The player moves forward along z,
 * trigger contacts start a random animation, and past z 28 the scene resets. Each reset switches
 * to the next camera and puts the player back at the start position.
 */
using UnityEngine;

public class NewLoadingCtrl : MonoBehaviour 
{
	public Camera[] Cameras;
	/// <summary>
	/// Starts at -1 so the first ResetScence selects camera 0.
	/// </summary>
	private int CurrentCameraIndex=-1;
	public GameObject Go_Player;
	public GameObject Go_PlayerModel;
	private CharacterMotor  Motor;
	private Vector3 PlayerStartPosition;
	private string CurrentAnimName;
	private bool startLoading =false;
	
	void Start () 
	{
		PlayerStartPosition = Go_Player.transform.position;
		Motor = Go_Player.GetComponent<CharacterMotor>();
		CurrentCameraIndex = -1;
		ResetScence();
		CurrentAnimName = "run";
		Go_PlayerModel.animation["run"].speed = 1.2f;
		Go_PlayerModel.animation["fall"].speed = 0.8f;
		Go_PlayerModel.animation["tang"].speed = 0.8f;
		Go_PlayerModel.animation["jump"].speed = 0.8f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The background load starts once, on the first frame.
		if(!startLoading){
			Application.LoadLevelAsync("RandomMap");
			startLoading = true;
		}

		if(!Go_PlayerModel.animation.isPlaying){
			CurrentAnimName = "run";
			Go_PlayerModel.animation.Play("run");
		}
		Vector3 pos = Go_Player.transform.position;
		// The player advances 10 units per second along z.
		pos.z += Time.smoothDeltaTime * 10;
		Go_Player.transform.position = pos;
		if(pos.z>28.0f){
			ResetScence();
		}
	}
	private void ResetScence(){
		CurrentCameraIndex ++;
		if(CurrentCameraIndex > Cameras.Length - 1){
			// The index wraps around, so cameras are used in order.
			CurrentCameraIndex = 0;
		}
		for(int i=0;i<Cameras.Length;i++){
			Cameras[i].gameObject.SetActiveRecursively(false);
		}
		Cameras[CurrentCameraIndex].gameObject.SetActiveRecursively(true);
		Go_Player.transform.position = PlayerStartPosition;
		// When the current animation is the jump, the reset also triggers a real jump through the
		// CharacterMotor.
		if(CurrentAnimName =="jump"){
			Motor.inputJump = true;
		}
	}
	private void OnTriggerEnter(Collider other){
		// Integer Random.Range excludes its upper bound, so i is 0, 1 or 2.
		int i = Random.Range(0,3);
		switch(i){
		case 0:
			CurrentAnimName = "tang";
			PlayerAnim(CurrentAnimName);
			break;
		case 1:
			CurrentAnimName = "fall";
			PlayerAnim(CurrentAnimName);
			break;
		case 2:
			CurrentAnimName = "jump";
			PlayerAnim(CurrentAnimName);
			break;
		}
	}
	private void PlayerAnim(string name){
		Go_PlayerModel.animation.Play(name);
	}
}
