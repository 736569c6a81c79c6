using UnityEngine;

/// <summary>
/// The scene's run figures, reachable from anywhere through Instance. While running it checks
/// the best distance and the trial limit.
/// </summary>
public class Statistics3d : Statistics {
	public static Statistics3d Instance;
	
	void Awake () {
		Instance = this;
	}
	
	/// <summary>
	/// The points from coins and chests plus one point a metre.
	/// </summary>
	public int CalculateScore() {
		return CurrentScore + CurrentMeter;
	}
	
	void Update () {
		SystemControl sc = SystemControl.Instance;
		if (sc == null || sc.CurrentState != GameState.Normal)
			return;
		
		sc.CheckMaxRecord(CurrentMeter);
		// The trial ends at ActivateGameDistance; the form itself shows only once a run.
		if (!sc.IsGameActived() && CurrentMeter >= AppConfigs.ActivateGameDistance) {
			sc.ShowGameActivedForm();
		}
	}
}
