using UnityEngine;

/// <summary>
/// Raised when the runner turns at a junction: the new heading, the turn point, and whether the
/// road goes on from there.
/// </summary>
public delegate void delegate_ChangeDirection(SlideDirction newDirection, Vector3 turnPosition, bool createTurn);

/// <summary>
/// Moves the runner: forward run, turns, jump, slide and tilt.
/// </summary>
public class PlayerControl : MonoBehaviour {
	public GameObject Model;
	public bool bJump;
	public bool AutoMoveLeft;
	public bool AutoMoveRight;
	
	public event delegate_ChangeDirection Event_ChangeDirection;
	
	public void Restart() {
	}
	
	public void BeginnerTureDirect(SlideDirction dir) {
	}
	
	public void DoMoveToCenter() {
	}
	
	public string GetCurrentAnimName() {
		return "";
	}
}
