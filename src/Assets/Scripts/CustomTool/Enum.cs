/// <summary>
/// Shared enums; eMap values step by nine, and UpgradeMng passes each as the first food number of
/// that map's list.
/// </summary>
public enum eLanguage
{
    None,
    Korean,
    English,
    Japanese,
    ChineseSimplified,
    ChineseTraditional,
    Spanish,
    Vietnamese,
    Thai
};
public enum eMap
{
    Map01 = 1, Map02 = 10, Map03 = 19, Map04 = 28, Map05 = 37, Max = 46
};
public enum eCustomerState { None, Sad, Nomal, Happy };
public enum eGameMode { Home, Truck, Food, Shop, MiniGame, Tutorial}
