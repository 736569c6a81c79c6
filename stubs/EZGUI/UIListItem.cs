// Stand-in for the EZ GUI package (a Unity UI library): only the members the game calls.
using UnityEngine;

/// <summary>
/// One item of a UIScrollList; the game only refers to it.
/// </summary>
public class UIListItem : MonoBehaviour
{
}
