/*
 * Reads the game level every frame and redraws only in the menu state. It shows the matching level
 * badge and lights one star per level, so level 3 shows levels[2] and stars 0 to 2.
 */
using UnityEngine;

public class LevelsBtnControl : MonoBehaviour {
	public UIStateToggleBtn[] Stars;
	public UIStateToggleBtn[] levels;
	private int level =0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		level = DataManager.GetInstance().GetGameLevel();
		if(SystemControl.Instance.CurrentState == GameState.Menu){
			reset();
		}
	}
	private void reset(){
		for(int i=0;i<5;i++){
			Stars[i].SetState(0);
			levels[i].gameObject.SetActiveRecursively(false);
		}
		if(level !=0){
			levels[level-1].gameObject.SetActiveRecursively(true);
		}
		for(int i=0;i<level;i++){
			Stars[i].SetState(1);
		}
	}
}
