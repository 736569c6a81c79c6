/// <summary>
/// Four gesture directions, plus None for no direction.
/// </summary>
public enum GestureDirection
{
	None,
	Left,
	Right,
	Up,
	Down
}
