/*
 * Runs a four-item upgrade shop panel: each item has level segments, a tip toggle, a price display
 * and a button, and StoreManager handles every purchase. Each Buy method passes one item's widgets
 * to buyItem, which highlights the button, tries to buy the next level and then redraws that item
 * through SetCurrentLevelInfo. CurrentBtn is the only state kept between calls.
 */
using UnityEngine;

public class StoreControl : MonoBehaviour {
    public MusicManager musicManager;
    public AndroidPlugins AndroidPlugin;
    public StoreManager StoreMgr;

    public UIStateToggleBtn[] BaoxiangLevels;
    public UIStateToggleBtn BaoxiangTip;
    public NumberShow BaoxiangNumberShowIns;
    public UIStateToggleBtn BaoxiangBtn;

    public UIStateToggleBtn[] CitieLevels;
    public UIStateToggleBtn CitieTip;
    public NumberShow CitieNumberShowIns;
    public UIStateToggleBtn CitieBtn;

    public UIStateToggleBtn[] HongjinbiLevels;
    public UIStateToggleBtn HongjinbiTip;
    public NumberShow HongjinbiNumberShowIns;
    public UIStateToggleBtn HongjinbiBtn;

    public UIStateToggleBtn[] XueliangLevels;
    public UIStateToggleBtn XueliangTip;
    public NumberShow XueliangNumberShowIns;
    public UIStateToggleBtn XueliangBtn;

    /// <summary>
    /// The button currently shown as ON; buyItem and reset switch it OFF before replacing it, so
    /// one highlight is managed at a time.
    /// </summary>
    private UIStateToggleBtn CurrentBtn=null;

	// Use this for initialization
	void Start () {
        StoreMgr = StoreManager.GetInstance();        
	}
	
	// Update is called once per frame
	void Update () {	    
	}

    private void BuyBaoxiang()
    {
        buyItem(StoreItemType.BaoXiang, BaoxiangNumberShowIns, BaoxiangLevels, BaoxiangTip,BaoxiangBtn); 
        
    }

    private void BuyCitie()
    {
        buyItem(StoreItemType.CiTie, CitieNumberShowIns, CitieLevels, CitieTip, CitieBtn); 
    }

    private void BuyHongjinbi()
    {
        buyItem(StoreItemType.HongJinBi, HongjinbiNumberShowIns, HongjinbiLevels, HongjinbiTip, HongjinbiBtn); 
    }

    private void BuyXueliang()
    {
        buyItem(StoreItemType.XueLiang, XueliangNumberShowIns, XueliangLevels, XueliangTip, XueliangBtn); 
    }


    private void buyItem(StoreItemType CurrentItemType, NumberShow NumberShowIns,UIStateToggleBtn[] levels,UIStateToggleBtn Tip, UIStateToggleBtn UIBtn) 
    {        
        if (CurrentBtn != null)
        {
            CurrentBtn.SetToggleState((int)STATES.OFF);
        }

        CurrentBtn = UIBtn; 

        CurrentBtn.SetToggleState((int)STATES.ON);     

        int CurrentLevel = StoreMgr.GetLevel(CurrentItemType);             
        
        // Levels run from 0 to StoreMaxLevel - 1, so a purchase is tried only at level 4 or below;
        // e.g. level 4 buys level 5, and at level 5 the press just plays a click sound.
        if (CurrentLevel < StoreManager.StoreMaxLevel - 1)
        {
            bool result = StoreMgr.BuyLevel(CurrentItemType, CurrentLevel+1);
            if (result==true)
            {
                musicManager.PlayBuyItemSuccess();
                // The event label joins the item type name and the new level, e.g. a CiTie upgrade
                // to 3 logs CiTie3.
                AndroidPlugin.logEventData(LogEvent.UserAction_UpdateShopItemSucess, CurrentItemType.ToString()+(CurrentLevel+1).ToString());                
		    			
                SetCurrentLevelInfo(CurrentItemType, NumberShowIns,levels,Tip);  
            }
            else
            {
                musicManager.PlayBuyItemFalse();
                // The level was already checked, so failure here means too little gold: the next
                // level's price is pulsed and the buy-gold form is opened.
                int pay = StoreMgr.GetLevelPay(CurrentItemType, CurrentLevel + 1);
                NumberShowIns.DoZoomAnim(pay);
                SystemControl SysControl = SystemControl.Instance;
                SysControl.ShowBuyGoldDirectForm();
            }
        }
        else
        {            
            musicManager.PlayStoreBtnClick();
        }        
    }


    /// <summary>
    /// Redraws one item from its stored level: the tip uses the level as its state index, the first
    /// level segments are lit, and the next level's price is drawn.
    /// </summary>
    public void SetCurrentLevelInfo(StoreItemType CurrentItemType,NumberShow NumberShowIns, UIStateToggleBtn[] Levels,UIStateToggleBtn Tip) 
    {
        // This can run before Start, e.g. when reset is called first, so the manager is fetched on
        // demand.
        if (StoreMgr == null)
        {
            StoreMgr = StoreManager.GetInstance();
        }
        int currentLevel = StoreMgr.GetLevel(CurrentItemType);
        Tip.SetToggleState(currentLevel);
        // This loop only turns segments ON and never OFF; the bound check skips levels beyond the
        // segment count.
        for (int i = 0; i < currentLevel; i++)
        {
            if (i < Levels.Length)
            {
                UIStateToggleBtn level = Levels[i];
                level.SetToggleState((int)STATES.ON);                
            }
        }

        // At level 5 this asks for level 6, which GetLevelPay prices at 0, so a maxed item shows
        // 0.
        int pay = StoreMgr.GetLevelPay(CurrentItemType, currentLevel + 1); 
        NumberShowIns.DrawNumbers_DefaultPos(pay);        
    }

    public void reset()
    {
        SetCurrentLevelInfo(StoreItemType.BaoXiang, BaoxiangNumberShowIns, BaoxiangLevels, BaoxiangTip);        
        SetCurrentLevelInfo(StoreItemType.CiTie, CitieNumberShowIns, CitieLevels, CitieTip);
        SetCurrentLevelInfo(StoreItemType.HongJinBi, HongjinbiNumberShowIns, HongjinbiLevels, HongjinbiTip);
        SetCurrentLevelInfo(StoreItemType.XueLiang, XueliangNumberShowIns, XueliangLevels, XueliangTip);

        if (CurrentBtn != null)
        {
            CurrentBtn.SetToggleState((int)STATES.OFF);
        }    

        // Entering through QueryGotoStore preselects XueliangBtn; otherwise the old highlight
        // stays cleared.
        if (SystemControl.Instance.CurrentState == GameState.QueryGotoStore)
        {
            CurrentBtn = XueliangBtn;
            CurrentBtn.SetToggleState((int)STATES.ON);
        }
    }
}
