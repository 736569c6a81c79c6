using UnityEngine;

/// <summary>
/// A chest on the road: its gold depends on the chest's store level.
/// </summary>
public class BaoXiang : MonoBehaviour {
	
	public int GetGoldCount() {
		int probability, count;
		StoreManager.GetInstance().GetBaoXiangInfo(out probability, out count);
		return count;
	}
}
