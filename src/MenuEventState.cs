/// <summary>
/// Pointer event phases for menus: None, Down, Move and Up.
/// </summary>
public enum MenuEventState
{
	None,
	Down,
	Move,
	Up
}
