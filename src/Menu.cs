/*
 * Shows the store icon with a badge counting how many of four store items the player can afford to
 * upgrade, but only in the Menu state. Update recounts through GetNum every frame. It hides the
 * icon when the count is 0 or the state is not Menu.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public GameObject JuanZhuBackLight;
	public GameObject StoreIcon;
	public GameObject[] StoreIconNumber;
	public int num = 0;
	private int level;
	// Use this for initialization
	void Start () {
		num = GetNum();
	}
	
	// Update is called once per frame
	void Update () {
		level = DataManager.GetInstance().GetGameLevel();
		num = GetNum();
		if (num != 0&&SystemControl.Instance.CurrentState==GameState.Menu) {
				StoreIcon.SetActiveRecursively(true);
				// Exactly one badge is turned on. For example, num 3 activates StoreIconNumber[2]
				// and turns the other three off, so the array needs at least four entries.
				for (int i=0;i<4;i++) {
					if (i==(num-1)) {
						StoreIconNumber[i].SetActiveRecursively(true);
					} else {
						StoreIconNumber[i].SetActiveRecursively(false);
					}
				}
		} else {
				StoreIcon.SetActiveRecursively(false);
		}
	}
	
	private int GetNum(){
		int num = 0;
		DataManager instance = DataManager.GetInstance();
		int money = instance.GetTotalGoldCount();
		int storelevel = instance.GetStoreLevel(StoreItemType.BaoXiang);
		// Each price table is indexed by the item's current level. Levels of 5 and above fail the
		// first test, so those items never count toward the badge.
		if (storelevel<5&& money>= AppConfigs.Store_Pays_BaiBaoXiang[storelevel]) {
			num++;
		}
		storelevel = instance.GetStoreLevel(StoreItemType.XueLiang);
		if (storelevel<5&& money>= AppConfigs.Store_Pays_XueLiang[storelevel]) {
			num++;
		}
		storelevel = instance.GetStoreLevel(StoreItemType.CiTie);
		if (storelevel<5&& money>= AppConfigs.Store_Pays_CiTie[storelevel]) {
			num++;
		}
		storelevel = instance.GetStoreLevel(StoreItemType.HongJinBi);
		if (storelevel<5&& money>= AppConfigs.Store_Pays_HongJinBi[storelevel]) {
			num++;
		}
		return num;
	}
}
