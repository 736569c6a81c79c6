/*
 * Reset shows FreeDragTip when given false and hides it when given true.
 */
using UnityEngine;


public class ReviveForm : MonoBehaviour {
	public GameObject FreeDragTip;
	public void Reset(bool active) {
		if(active){
			FreeDragTip.SetActiveRecursively(false);
		}else{
			FreeDragTip.SetActiveRecursively(true);
		}
	}
}
