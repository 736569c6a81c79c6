using UnityEngine;

/// <summary>
/// Holds a TextMesh reference for the help screen; Start and Update do nothing with it.
/// </summary>
public class HelpVersion : MonoBehaviour {

	public TextMesh Text;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
