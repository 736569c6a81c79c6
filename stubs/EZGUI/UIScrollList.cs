// Stand-in for the EZ GUI package (a Unity UI library): only the members the game calls.
using UnityEngine;

/// <summary>
/// A scrolling list; it only remembers which of its items is selected.
/// </summary>
public class UIScrollList : MonoBehaviour
{
	public UIListItem SelectedItem;
}
