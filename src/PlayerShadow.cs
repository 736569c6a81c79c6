using UnityEngine;

/// <summary>
/// Marks the player's shadow; the catchers' shadows take their height from it.
/// </summary>
public class PlayerShadow : MonoBehaviour {
}
