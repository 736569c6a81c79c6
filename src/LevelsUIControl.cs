/*
 * Redraws the level panel every frame. It clears the stars, badges and tips, then shows the badge
 * and tip for the stored level; level 0 shows the extra sixth tip instead.
 */
using UnityEngine;

public class LevelsUIControl :MonoBehaviour {

	public UIStateToggleBtn[] Stars;
	public UIStateToggleBtn[] levels;
	public UIStateToggleBtn[] Tips;
	private int level;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		level = DataManager.GetInstance().GetGameLevel();
		reset();
	}
	private void reset(){
		for(int i=0;i<5;i++){
			Stars[i].SetState(0);
			levels[i].gameObject.SetActiveRecursively(false);
			Tips[i].gameObject.SetActiveRecursively(false);
		}
		// Tips holds one more entry than the five levels.
		Tips[5].gameObject.SetActiveRecursively(false);
		if(level ==0){
			levels[0].gameObject.SetActiveRecursively(false);
			Tips[5].gameObject.SetActiveRecursively(true);
		}else{
			levels[level-1].gameObject.SetActiveRecursively(true);
			Tips[level-1].gameObject.SetActiveRecursively(true);
		}
		for(int i=0;i<level;i++){
			Stars[i].SetState(1);
		}
	}
}
