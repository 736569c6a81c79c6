/*
 * Empty MonoBehaviour with only a parameterless constructor.
 */
using DataModel;
using UnityEngine;
public class ReaderMapData : MonoBehaviour {
	public ReaderMapData ()
	{
	}
}
