/// <summary>
/// Swipe results: Left and Right turn the runner, Up jumps, Down slides.
/// </summary>
public enum SlideDirction
{
	None,
	Left,
	Right,
	Up,
	Down
}
