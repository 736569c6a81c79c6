/*
 * Keeps a shadow under the catcher by copying Catcher's x and z in each LateUpdate and placing it
 * 0.1 above PlayerShadow's height.
 */
using UnityEngine;

public class PlayerCatcherShadow : MonoBehaviour {

	public GameObject Catcher;
	
	public PlayerShadow PlayerShadow;

	// Use this for initialization
	void Start () {
	
	}
	
	void LateUpdate () {
		
		Vector3 pos = transform.position;
		
		pos.x = Catcher.transform.position.x;
		pos.z = Catcher.transform.position.z;
  		pos.y = PlayerShadow.transform.position.y + 0.1f;
		
		transform.position = pos;
	}
}
