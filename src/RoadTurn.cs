using UnityEngine;

/// <summary>
/// A turn piece of the tutorial road; Direction is the way the road goes on after it.
/// </summary>
public class RoadTurn : MonoBehaviour {
	public SlideDirction Direction;
}
