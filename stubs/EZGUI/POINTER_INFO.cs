// Stand-in for the EZ GUI package (a Unity UI library): only the members the game calls.

/// <summary>
/// What a control tells its input delegates about a pointer event; the game reads only evt.
/// </summary>
public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		PRESS,
		RELEASE,
		TAP,
	}

	public INPUT_EVENT evt;
}

/// <summary>
/// The delegate a control calls for each pointer event it gets (UIStateToggleBtn.AddInputDelegate).
/// </summary>
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
