// Stand-in for the EZ GUI package (a Unity UI library): only the members the game calls.
using System;
using UnityEngine;

/// <summary>
/// A button with StateCount states (0 .. StateCount-1), one of them current. A press (the host calls
/// Press) moves to the next state, wrapping, tells the input delegates PRESS, then sends
/// methodToInvoke to the object of scriptWithMethodToInvoke, as UIButton does.
/// </summary>
public class UIStateToggleBtn : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	/// <summary>How many states the button has; a store tip needs one per level.</summary>
	public int StateCount = 2;

	private int state;
	private EZInputDelegate inputDelegate;

	public int StateNum
	{
		get { return state; }
	}

	/// <summary>Makes state s current; a state the button does not have throws.</summary>
	public void SetToggleState(int s)
	{
		if (s < 0 || s >= StateCount)
		{
			throw new ArgumentOutOfRangeException("s", s, name + " has " + StateCount + " states");
		}
		state = s;
	}

	/// <summary>Shows state s; here the shown state is the current one.</summary>
	public void SetState(int s)
	{
		SetToggleState(s);
	}

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	public void Press()
	{
		state = (state + 1) % StateCount;

		if (inputDelegate != null)
		{
			POINTER_INFO ptr = new POINTER_INFO();
			ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
			inputDelegate(ref ptr);
		}

		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
		{
			scriptWithMethodToInvoke.gameObject.SendMessage(methodToInvoke);
		}
	}
}
