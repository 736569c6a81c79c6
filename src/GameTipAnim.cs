using UnityEngine;

public class GameTipAnim : MonoBehaviour {
	
	public ParticleSystem PS;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The object hides itself once the particle system has no live particles left.
		if (!PS.IsAlive()) {
			gameObject.SetActiveRecursively(false);
		}
	}
}
