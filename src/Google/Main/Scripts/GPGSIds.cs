using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class GPGSIds {
    public const string achievement_first_cook = "ACHIEVEMENT_FIRST_COOK_ID";
    public const string achievement_sous_chef = "ACHIEVEMENT_SOUS_CHEF_ID";
    public const string leaderboard_popular_foodtruck = "LEADERBOARD_POPULAR_FOODTRUCK_ID";
    public const string achievement_master_chef = "ACHIEVEMENT_MASTER_CHEF_ID";
    public const string achievement_demi_chef = "ACHIEVEMENT_DEMI_CHEF_ID";
    public const string achievement_kitchen_helper = "ACHIEVEMENT_KITCHEN_HELPER_ID";
    public const string leaderboard_huge_hamburger = "LEADERBOARD_HUGE_HAMBURGER_ID";
}
