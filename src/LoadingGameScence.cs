using UnityEngine;

/// <summary>
/// Starts loading the scene as soon as this object starts. The operation is not kept or tracked.
/// </summary>
public class LoadingGameScence : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevelAsync("RandomMap");
	}

}
