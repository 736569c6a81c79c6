/// <summary>
/// The two alignments a player location can take: Left and Right.
/// </summary>
public enum PlayerLocationAlign
{
	Left,
	Right
}
