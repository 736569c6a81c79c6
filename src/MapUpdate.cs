using UnityEngine;

/// <summary>
/// Builds the road ahead of the runner from the map data and frees it behind.
/// </summary>
public class MapUpdate : MonoBehaviour {
	public Beginner BeginnerCtrl;
	
	public int GetCurrentMetersRun() {
		return 0;
	}
	
	public GameObject GetRevivePosition() {
		return null;
	}
	
	public void Restart() {
	}
}
