using UnityEngine;

/// <summary>
/// Which scene the game is in; the logo sets 1 once it ends or is skipped.
/// </summary>
public class ScenceChange {
	public static int GlobleScenceIndex = 0;
}
