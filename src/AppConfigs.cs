/// <summary>
/// Holds game-wide tuning values as public static fields, so any code can read or change them at
/// runtime and changes last for the process. AndroidPlugins reads IsTest to simulate purchases and
/// to add Unity log output.
/// </summary>
public class AppConfigs
{
    public static bool IsTest = false;
    public static bool IsTestLoading = false;

    public static int Money2_Gold = 20000;
    public static int Money_ReviveBonus = 5000;
    public static int Money_ActiveGameBonus = 8888;
    public static int Money_2BuyDragCount = 1;

    public static int ActivateGameDistance = 500;
    public static int SecondActiveGameDistance = 200;

    public static float CatcherStartTime = 5;
    public static float CatcherNormalTime = 4;

    public static int DefaultDrugNumber = 1;

    /// <summary>
    /// Each Store_Pays_ array has five entries while the per-level tables below have six.
    /// </summary>
    public static int[] Store_Pays_BaiBaoXiang = { 300, 650, 1500, 4000, 10000 };
    public static int[] Store_Pays_CiTie = { 800, 1500, 4000, 10000, 30000 };
    public static int[] Store_Pays_HongJinBi = { 500, 1000, 2500, 7000, 25000 };
    public static int[] Store_Pays_XueLiang = { 200, 2000, 10000, 35000, 100000 };
    public static int[] Store_Xueliang = { 5, 6, 7, 8, 9, 10 };

    public static int[] Store_CiTieTime = { 10, 15, 20, 25, 30, 35 };
    public static int[] Store_CiTieProbability = { 20, 25, 30, 40, 50, 60 };
    public static int[] Store_CiTieGoldMultiple = { 1, 1, 1, 1, 1, 3 };
    public static int Store_CiTieValidDistance = 10;

    public static int[] Store_BaoXiangProbability = { 20, 25, 30, 40, 50, 60 };
    public static int[] Store_BaoXiangCount = { 50, 60, 70, 80, 90, 100 };

    public static float RunLight_Meters = 2500;

    /// <summary>
    /// The six JinBiConfigs arrays each hold six values, and JinBiConfiMeters holds six rising
    /// distances.
    /// </summary>
    public static int[] JinBiConfigs0 = { 1, 1, 1, 1, 1, 1 };
    public static int[] JinBiConfigs1 = { 1, 1, 3, 3, 1, 1 };
    public static int[] JinBiConfigs2 = { 1, 3, 3, 3, 1, 1 };
    public static int[] JinBiConfigs3 = { 1, 3, 3, 3, 3, 1 };
    public static int[] JinBiConfigs4 = { 1, 3, 5, 5, 3, 1 };
    public static int[] JinBiConfigs5 = { 1, 3, 5, 5, 5, 1 };

    public static int[] JinBiConfiMeters = { 500, 800, 1400, 2200, 3000, 4000 };
}
