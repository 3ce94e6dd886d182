/*
 * Holds achievement and leaderboard identifiers for Google Play Games as string constants, so
 * calls that report achievements or post leaderboard scores can name them instead of repeating the
 * literal values.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class GPGSIds {
    public const string achievement_first_cook = "ACHIEVEMENT_FIRST_COOK_ID";
    public const string achievement_sous_chef = "ACHIEVEMENT_SOUS_CHEF_ID";
    public const string leaderboard_popular_foodtruck = "CggIjsuh1AgQAhAH";
    public const string achievement_master_chef = "ACHIEVEMENT_MASTER_CHEF_ID";
    public const string achievement_demi_chef = "ACHIEVEMENT_DEMI_CHEF_ID";
    public const string achievement_kitchen_helper = "ACHIEVEMENT_KITCHEN_HELPER_ID";
    public const string leaderboard_huge_hamburger = "CggIjsuh1AgQAhAI";
}
