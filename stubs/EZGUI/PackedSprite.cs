// Stand-in for the EZ GUI package (a Unity UI library): only the members the game calls.
using UnityEngine;

/// <summary>
/// A sprite with frame animations. No frames are drawn: an animation just runs AnimLength seconds
/// of game time, counted down in Update.
/// </summary>
public class PackedSprite : MonoBehaviour
{
	public float AnimLength = 1.0f;

	private float remaining;

	public void PlayAnim(int index)
	{
		remaining = AnimLength;
	}

	public bool IsAnimating()
	{
		return remaining > 0;
	}

	void Update()
	{
		if (remaining > 0)
		{
			remaining -= Time.deltaTime;
		}
	}
}
