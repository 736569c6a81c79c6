// 数据管理器， 用来保存读取游戏数据。  
// 总共的游戏数据管理

using UnityEngine;

//  这里面的 事件和变量， 全部使用大写 + Event。    
// 函数使用小写 +下划线 + Event

public delegate void delegate_TotalGoldCountChange(int newGoldCount);

/// <summary>
/// A lazily created singleton around PlayerPrefs. Its constructor loads gold, activation and record
/// into fields; other settings are read from PlayerPrefs on each call.
/// </summary>
public class DataManager
{
    static bool Test = false;

    /// <summary>
    /// Keys for the four store item levels read and written by GetStoreLevel and SaveStoreLevel.
    /// </summary>
    const string Key_Store_Baibaoxiang  ="Key_Store_Baibaoxiang";
    const string Key_Store_CiTie ="Key_Store_CiTie";
    const string Key_Store_HongJinBi="Key_Store_HongJinBi";
    const string Key_Store_XueLiang="Key_Store_XueLiang";

    const string Key_GoldCount       ="Key_GoldCount";
    const string Key_IsBegin         ="Key_Begin";
    const string Key_IsActivated     ="Key_Activated";
    const string Key_Fail800Meter    = "Key_Fail800Meter";
    const string Key_DragCount       = "Key_DragCount";
    const string Key_DragBonused     = "Key_DragBonused";
    const string Key_MaxRecord = "Key_MaxRecord";
    const string Key_MusicsOn = "Key_MusicsOn";
    const string Key_GameLevel = "Key_GameLevel";
    const string Key_IsFirstLaunch = "Key_FirstLaunch";
    const string Key_QueryFreeCount = "Key_QueryFreeCount";

    /// <summary>
    /// Gold lives in memory. AddToTatalGoldCount changes only this field, and SaveTotalGoldCount
    /// writes it and raises Event_GoldChanged.
    /// </summary>
    int totalGoldCount = -1;

    int activateFlag = 0;

    int currentDragCount = 0;
    int maxRecord = 0;

    static DataManager Instance = null;

    /// <summary>
    /// In test mode it wipes every saved pref, then ends with both the activation and begin flags
    /// at 1, so IsBeginner returns false. It then loads the cached fields.
    /// </summary>
    private DataManager()
    {
        if (AppConfigs.IsTest)
        {
            PlayerPrefs.DeleteAll();

            Debug.Log(PlayerPrefs.GetInt(Key_IsFirstLaunch));

            SaveValue_int(Key_IsActivated, 0);
            SaveValue_int(Key_IsBegin, 1);
            SaveValue_int(Key_IsActivated, 1);
        }

        
        totalGoldCount = GetSavedInt(Key_GoldCount);

        activateFlag = GetSavedInt(Key_IsActivated);

        maxRecord = GetSavedInt(Key_MaxRecord);
        // The record never drops below 500: a saved 300 loads as 500.
        if(maxRecord <= 500)
        maxRecord = 500;

        int dragFlag = GetSavedInt(Key_DragBonused);

        // The default drag count is granted only while DragBonused is unset; setting the flag
        // right after stops it being granted again on later launches.
        if (dragFlag == 0)
        {
            SaveValue_int(Key_DragCount, AppConfigs.DefaultDrugNumber);
            SaveValue_int(Key_DragBonused, 1);
        }

        currentDragCount = GetSavedInt(Key_DragCount);
    }

    /// <summary>
    /// 获取当前有没有免费机会的接口
    /// </summary>
    public int GetFreeQueryCount()
    {
        // The first call creates the key with one free query.
        if (PlayerPrefs.HasKey(Key_QueryFreeCount))
        {
            return PlayerPrefs.GetInt(Key_QueryFreeCount);
        }
        else
        {
            PlayerPrefs.SetInt(Key_QueryFreeCount, 1);
            return 1;
        }
    }
    public void SetFreeQueryCount(int count)
    {
        PlayerPrefs.SetInt(Key_QueryFreeCount, count);
    }

    public static DataManager GetInstance()
    {
        // Locks on the type so only one instance is ever created.
        lock(typeof(DataManager))
        {
            if (Instance == null)
            {
                Instance = new DataManager();
            }
            return Instance;
        }
    }

    public event delegate_TotalGoldCountChange Event_GoldChanged;

    /// <summary>
    /// A missing key reads as 0, so callers cannot tell "never saved" from a saved 0.
    /// </summary>
    private int GetSavedInt(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
           return PlayerPrefs.GetInt(key);
        }
        return 0;
    }

    /// <summary>
    /// Every write is followed by PlayerPrefs.Save, so each value is flushed at once.
    /// </summary>
    private void SaveValue_int(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// An unrecognised type reads as level 0.
    /// </summary>
    public int GetStoreLevel(StoreItemType type)
    {
        switch (type)
        {
            case StoreItemType.BaoXiang:
                return GetSavedInt(Key_Store_Baibaoxiang);
            case StoreItemType.CiTie:
                return GetSavedInt(Key_Store_CiTie);
            case StoreItemType.HongJinBi:
                return GetSavedInt(Key_Store_HongJinBi);
            case StoreItemType.XueLiang:
                return GetSavedInt(Key_Store_XueLiang);
            default:
                return 0;
        }
    }

    /// <summary>
    /// An unrecognised type is ignored and nothing is saved.
    /// </summary>
    public void SaveStoreLevel(StoreItemType type, int level)
    {
        switch (type)
        {
            case StoreItemType.BaoXiang:
                SaveValue_int(Key_Store_Baibaoxiang,level);
                break;
            case StoreItemType.CiTie:
                SaveValue_int(Key_Store_CiTie, level);
                break;
            case StoreItemType.HongJinBi:
                SaveValue_int(Key_Store_HongJinBi, level);
                break;
            case StoreItemType.XueLiang:
                SaveValue_int(Key_Store_XueLiang, level);
                break;
        }
    }

    /// <summary>
    /// Saves only when higher than the stored level, so the level never goes down here.
    /// </summary>
    public void SaveGameLevel(int level)
    {
        if (level > GetSavedInt(Key_GameLevel))
        {
            SaveValue_int(Key_GameLevel, level);
        }
    }

    public int GetGameLevel()
    {
        return GetSavedInt(Key_GameLevel);
    }

    public int GetTotalGoldCount()
    {
        return totalGoldCount;
    }
    
    public void SaveTotalGoldCount()
    {
        SaveValue_int(Key_GoldCount, totalGoldCount);
        if (Event_GoldChanged != null)
        {
            Event_GoldChanged(totalGoldCount);
        }
    }

    /// <summary>
    /// Nothing is persisted until SaveTotalGoldCount runs.
    /// </summary>
    public void AddToTatalGoldCount(int addedGoldCount)
    {
        totalGoldCount = totalGoldCount + addedGoldCount;
    }

    public void SetBeginner(int value)
    {
        SaveValue_int(Key_IsBegin, value);
    }

    /// <summary>
    /// True while the begin flag is 0. BeginnerEnd or SetBeginner(1) turns it off.
    /// </summary>
    public bool IsBeginner()
    {
        int flag = GetSavedInt(Key_IsBegin);

        if (flag == 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Read, increment and write back; the count survives restarts until ClearFail800Meter runs.
    /// </summary>
    public void SetFail800MeterAdd()
    {
        int fail800Meter = GetSavedInt(Key_Fail800Meter);

        fail800Meter++;

        SaveValue_int(Key_Fail800Meter, fail800Meter);
    }

    public void ClearFail800Meter()
    {
        SaveValue_int(Key_Fail800Meter, 0);
    }

    public void BeginnerEnd()
    {
        SaveValue_int(Key_IsBegin, 1);

        ClearFail800Meter();
    }

    public bool IsActived(){
        if (activateFlag == 0)
        {
            return false;
        }
        return true;
    }

    public void ActivateGame()
    {
        activateFlag = 1;
        SaveValue_int(Key_IsActivated, activateFlag);
    }

    public int GetCurrentDragCount() { return currentDragCount; }

    /// <summary>
    /// Clamped to at most 9, with no lower bound.
    /// </summary>
    public void SaveCurrentDragCount(int newCount)
    {
        if (newCount > 9)
            newCount = 9;
        currentDragCount = newCount;
        SaveValue_int(Key_DragCount, newCount);
    }

    public int GetMaxRecord() { return maxRecord; }

    /// <summary>
    /// Only a higher value is kept. Because maxRecord starts at 500 or more, values of 500 or less
    /// are never saved.
    /// </summary>
    public void SetMaxRecord(int newRecord)
    {
        
        if (newRecord > maxRecord)
        {
            maxRecord = newRecord;
            SaveValue_int(Key_MaxRecord, newRecord);
        }
    }

    public int GetMusicOnOff()
    {
        return GetSavedInt(Key_MusicsOn);
    }

    public void SetMusicOnOff(int onoff)
    {
        SaveValue_int(Key_MusicsOn, onoff);
    }

    /// <summary>
    /// A stored 0 is changed to 1 and returns true, so later calls read 1 and return false. A
    /// stored value of 2 or more returns true every time without being changed.
    /// </summary>
    public bool IsFirstLaunch()
    {
        int save = GetSavedInt(Key_IsFirstLaunch);

        if (save == 0)
        {
            SaveValue_int(Key_IsFirstLaunch, 1);
            return true;
        }

        save = GetSavedInt(Key_IsFirstLaunch);
        if (save >= 2)
            return true;
        return false;
    }

}
