/// <summary>
/// Declares a callback type with no parameters, and five camera states.
/// </summary>
public delegate void MoveToStartAim();

public enum CameraState
{
	Normal,
	Start,
	MoveToAim,
	LookAt,
	Follow
}
