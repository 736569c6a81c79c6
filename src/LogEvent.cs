/*
 * Collects the string keys for logged game events in one class of constants: death distance and
 * cause, revive distance, purchase prompts and results, shop actions, and game starts. Being
 * const, each value is compiled into the code that uses it.
 */
using UnityEngine;

public class LogEvent
{
    public const string DieDistance = "DieDistance";
    public const string DieDistance2 = "DieDistance2";
    public const string DieDistanceReason = "DieReason";

    public const string Die_Catcher = "Die_ByCatcher";
    public const string Die_SeaEnd = "Die_IntoSea_InRoadEnd";
    public const string Die_SeaMiddle = "Die_IntoSea_InRoadMiddle";
    public const string BuyDrag = "BuyDrag";
    public const string ReviveDistance = "ReviveDistance";

    /// <summary>
    /// Paired show and success keys for the gold purchase and game activation prompts.
    /// </summary>
    public const string JiFei_ShowBuyGold = "JiFei_ShowBuyGold";
    public const string JiFei_BuyGoldSucess = "JiFei_BuyGoldSucess";
    public const string JiFei_ShowActiveGame = "JiFei_ShowActiveGame";
    public const string JiFei_ActiveGameSucess = "JiFei_ActiveGameSucess";
    
    public const string UserAction_ClickShop = "UserAction_ClickShop";
    public const string UserAction_UpdateShopItemSucess = "UserAction_UpdateShopItemSucess";

    public const string NotEnoughGold_BuyGoldSucess = "NotEnoughGold_BuyGoldSucess";
    public const string NotEnoughGold_BuyGoldFail = "NotEnoughGold_BuyGoldFail";

    public const string StartGame = "StartGame";
    public const string ReStartGame = "ReStartGame";
}
