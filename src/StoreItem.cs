/*
 * A list-entry form of the shop purchase for one configured item. It listens for presses on its
 * own toggle button and marks itself selected in the scroll list. It then buys the next level
 * through StoreManager and redraws its segments, tip and price.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour {
    public AndroidPlugins AndroidPlugin;
    public StoreItemType CurrentItemType;
    public StoreManager StoreMgr;
    public UIScrollList ListContainer;
    public UIListItem CurrentItem;
    public UIStateToggleBtn Tip;
    public UIStateToggleBtn[] Levels;
    public GameObject NumberStartPosition;
    public NumberShow NumberShowIns;

    private UIStateToggleBtn ActionObj;

	// Use this for initialization
	void Start () {
        StoreMgr = StoreManager.GetInstance();
        // A UIStateToggleBtn is required on the same GameObject; the delegate gets every pointer
        // event, and only PRESS acts.
        ActionObj = this.GetComponent<UIStateToggleBtn>();
        ActionObj.AddInputDelegate(itemselect);        

        SetCurrentLevelInfo();        
	}

    void itemselect(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {            
            ListContainer.SelectedItem = CurrentItem;

            int CurrentLevel = StoreMgr.GetLevel(CurrentItemType);             

            // The limit matches the shop panel: levels 0 to 4 can be raised, and a level 5 entry
            // ignores the press.
            if (CurrentLevel < StoreManager.StoreMaxLevel - 1)
            {
                bool result = StoreMgr.BuyLevel(CurrentItemType, CurrentLevel + 1);

                if (result == true)
                {
                    AndroidPlugin.logEventData(LogEvent.UserAction_UpdateShopItemSucess, CurrentItemType.ToString() + (CurrentLevel + 1).ToString());
                
                    SetCurrentLevelInfo();
                }
                else
                {
                    int pay = StoreMgr.GetLevelPay(CurrentItemType,CurrentLevel + 1);
                    NumberShowIns.DoZoomAnim(pay);
                    SystemControl SysControl = SystemControl.Instance;
                    // Failure means too little gold; unlike StoreControl, this shows the money tip
                    // form and plays no sound.
                    SysControl.ShowMoneyTipForm();

                }
            }                       
        }
    }

    public void SetCurrentLevelInfo() 
    {
        // Returns without drawing if called before Start has fetched the manager.
        if (StoreMgr == null)
            return; 
                
        int currentLevel = StoreMgr.GetLevel(CurrentItemType);
        Tip.SetToggleState(currentLevel);
        for (int i = 0; i < currentLevel; i++)
        {
            if (i < Levels.Length)
            {
                UIStateToggleBtn level = Levels[i];
                level.SetToggleState((int)STATES.ON);
            }
        }

        // The next level's cost, which is 0 once the item is at level 5.
        int pay = StoreMgr.GetLevelPay(CurrentItemType, currentLevel+1); 
        NumberShowIns.DrawNumbers_DefaultPos(pay);   
    }    


	// Update is called once per frame
	void Update () {	    
	}
}
