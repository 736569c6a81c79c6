using UnityEngine;

/// <summary>
/// A magnet on the road: how long it lasts and how much it multiplies depend on its store level.
/// </summary>
public class CiTie : MonoBehaviour {
	
	public void GetCiTieInfo(out int time, out int multiple) {
		int probability;
		StoreManager.GetInstance().GetCiTieInfo(out time, out probability, out multiple);
	}
}
