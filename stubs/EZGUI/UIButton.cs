// Stand-in for the EZ GUI package (a Unity UI library): only the members the game calls.
using UnityEngine;

/// <summary>
/// A button. Pressing it (the host calls Press) sends methodToInvoke to the object of
/// scriptWithMethodToInvoke.
/// </summary>
public class UIButton : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	public void Press()
	{
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
		{
			scriptWithMethodToInvoke.gameObject.SendMessage(methodToInvoke);
		}
	}
}
