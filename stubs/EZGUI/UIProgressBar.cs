// Stand-in for the EZ GUI package (a Unity UI library): only the members the game calls.
using UnityEngine;

/// <summary>
/// A progress bar; Value is the filled part, kept between 0 and 1.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
	private float value;

	public float Value
	{
		get { return value; }
		set { this.value = value < 0 ? 0 : (value > 1 ? 1 : value); }
	}
}
