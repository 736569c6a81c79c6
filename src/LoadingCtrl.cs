/*
 * Loads the RandomMap scene in the background. The player model moves from the start to the end
 * position in step with load progress, and the progress bar shows the same value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingCtrl : MonoBehaviour
{
	public GameObject 	GO_StartPos;
	public GameObject 	GO_EndPos;
	public GameObject 	GO_PlayerModel;
	
	public UIProgressBar  ProgressBar;
	
	private AsyncOperation async;
	// Use this for initialization
	void Start ()
	{
		// StartCoroutine runs loadScene up to its first yield immediately, so async is already set
		// before the first Update.
		StartCoroutine(loadScene());
		GO_PlayerModel.transform.position = GO_StartPos.transform.position;
	}
	
	IEnumerator loadScene(){
		async  = Application.LoadLevelAsync("RandomMap");
		yield return async;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!GO_PlayerModel.animation.isPlaying){
			GO_PlayerModel.animation.Play("run");
		}
		float p = async.progress;
		// Progress is floored at 0.1. For example, with start x 0, end x 10 and progress 0.5, the
		// model's x becomes 5.
		if(p <0.1f){
			p = 0.1f;
		}
		Vector3 pos = GO_PlayerModel.transform.position;
		pos.x = (GO_EndPos.transform.position.x - GO_StartPos.transform.position.x) *p +GO_StartPos.transform.position.x;
		GO_PlayerModel.transform.position = pos;
		ProgressBar.Value =  p;
	}
}
