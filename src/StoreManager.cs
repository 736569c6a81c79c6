/*
 * A process-wide singleton that turns stored upgrade levels into prices and gameplay settings.
 * Levels are read and saved through DataManager, and per-level values come from AppConfigs tables.
 * BuyLevel is the only method here that changes stored data.
 */
using UnityEngine;

public class StoreManager {

    /// <summary>
    /// One past the highest level: purchases need newlevel &lt; StoreMaxLevel, so 5 is the top
    /// level reachable.
    /// </summary>
    public const int StoreMaxLevel = 6;

    private static StoreManager Instance;
    private DataManager DataMgrIns;

    private StoreManager()
	{
        DataMgrIns = DataManager.GetInstance();
	}

	public static StoreManager GetInstance()
	{
		// Creation happens under a lock, so concurrent first calls share one instance.
		lock (typeof(StoreManager)) {
			if (Instance == null) {
				Instance= new StoreManager();
			}

			return Instance;
		}
	}
	
    public int GetLevel(StoreItemType itemtype)
    {
        return DataMgrIns.GetStoreLevel(itemtype);
    }

    public void GetCiTieInfo(out int time, out int probability, out int multiple)
    {
        // Effect tables are indexed by the level itself (0 to 5), unlike the price tables.
        int CurrentCiTieLevel = GetLevel(StoreItemType.CiTie);
        time = AppConfigs.Store_CiTieTime[CurrentCiTieLevel];
        probability = AppConfigs.Store_CiTieProbability[CurrentCiTieLevel];
        multiple = AppConfigs.Store_CiTieGoldMultiple[CurrentCiTieLevel];
    }

    public void GetBaoXiangInfo(out int probability, out int count)
    {
        int CurrentBaoXiangLevel = GetLevel(StoreItemType.BaoXiang);
        probability = AppConfigs.Store_BaoXiangProbability[CurrentBaoXiangLevel];
        count = AppConfigs.Store_BaoXiangCount[CurrentBaoXiangLevel];
    }

    public bool BuyLevel(StoreItemType itemtype, int newlevel)
    {
        int totalgold = DataMgrIns.GetTotalGoldCount();        
        // E.g. newlevel 6 is rejected without reading a price or touching gold.
        if (newlevel < StoreMaxLevel)
        {
            int CostGold = GetLevelPay(itemtype, newlevel); 

            if (totalgold >= CostGold)
            {
                // Gold is deducted and saved before the new level is saved.
                DataMgrIns.AddToTatalGoldCount(-CostGold);
                DataMgrIns.SaveTotalGoldCount();
                DataMgrIns.SaveStoreLevel(itemtype, newlevel);
                return true;
            }
            else 
            {
                return false;
            }            
        }
        else
            return false;
         
    }

    public int GetLevelPay(StoreItemType itemtype, int level)
    {
        if (level < StoreMaxLevel)
        {
            if (itemtype == StoreItemType.BaoXiang)
            {
                // Price tables are indexed by level - 1, so entry 0 is the cost of reaching level
                // 1.
                return AppConfigs.Store_Pays_BaiBaoXiang[level - 1];
            }
            else if (itemtype == StoreItemType.CiTie)
            {
                return AppConfigs.Store_Pays_CiTie[level - 1];
            }
            else if (itemtype == StoreItemType.HongJinBi)
            {
                return AppConfigs.Store_Pays_HongJinBi[level - 1];
            }
            else if (itemtype == StoreItemType.XueLiang)
            {
                return AppConfigs.Store_Pays_XueLiang[level - 1];
            }
            else
            {
                // Unknown item types cost 0, as do levels of 6 or more.
                return 0;
            }
        }  
        else
            return 0;          
    }

    //配置
    public int[] GetRedGoldConfig()
    {
        // Picks a gold config by upgrade level and run distance: the result is the last j where
        // the level is at least j and the current meter exceeds JinBiConfiMeters[j]. E.g. at level
        // 2, indices 3 and up are never chosen however far the run goes, so the result is at most
        // JinBiConfigs2.
        int CurrentHongJinBiLevel = GetLevel(StoreItemType.HongJinBi);
        Statistics3d stat = Statistics3d.Instance;
        // With no Statistics3d instance there is no distance, so the base config is returned.
        if (stat == null)
        {
            return AppConfigs.JinBiConfigs0;
        }

        int CurrentMeter = stat.CurrentMeter;
        int maxIndex = 0;
        for (int j = 0; j < AppConfigs.JinBiConfiMeters.Length; j++)
        { 
            if(CurrentHongJinBiLevel>=j && CurrentMeter>AppConfigs.JinBiConfiMeters[j])
                maxIndex=j;
        }

        switch (maxIndex)
        { 
            case 0: return AppConfigs.JinBiConfigs0;
            case 1: return AppConfigs.JinBiConfigs1;
            case 2: return AppConfigs.JinBiConfigs2;
            case 3: return AppConfigs.JinBiConfigs3;
            case 4: return AppConfigs.JinBiConfigs4;
            case 5: return AppConfigs.JinBiConfigs5;
            // Any index past 5 falls back to the base config.
            default: return AppConfigs.JinBiConfigs0;
        }
    }

    public int getXueLianginfo()
    {
        int CurrentXueLiangLevel = GetLevel(StoreItemType.XueLiang);        
        return AppConfigs.Store_Xueliang[CurrentXueLiangLevel];
    }
}
