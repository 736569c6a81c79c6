using UnityEngine;

/// <summary>
/// The figures of the current run.
/// </summary>
public class Statistics : MonoBehaviour {
	public int CurrentMeter;
	public int CurrentGoldCount;
	public int CurrentScore;
}
