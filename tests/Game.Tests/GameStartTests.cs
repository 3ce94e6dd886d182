/*
 * Checks what a brand new game holds, that quitting saves progress and a later GameScene restores
 * it, and that texts follow the device language on the first run only. Restart in the shared Play
 * harness drops every object but keeps the prefs and the per-test save folder, which is what lets
 * a second StartGame read what the first one saved.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameStartTests : Play
    {
        [Fact]
        public void NewGameStartsWithItsDefaults()
        {
            StartGame();
            Assert.Equal(0, Data.Money);
            Assert.Equal(eMap.Map01, Data.CurrentMap);
            // All 63 foods start at level 1, and only the first of the six blenders is owned.
            Assert.Equal(63, Data.FoodLevel.Count);
            Assert.All(Data.FoodLevel.Values, level => Assert.Equal(1, level));
            Assert.Equal(new[] { true, false, false, false, false, false }, Data.BlenderHave);
            Assert.Equal(eCustomerState.Sad, Data.CustomerState[0]);
            // CustomerTime starts at the base spec of shop entry 4, the entry that TruckUpgrade4
            // raises in MenuTests.
            Assert.Equal(Data.ShopData[4].Base_Spec, Data.CustomerTime);
            Assert.Equal("0 Gold", TextOf("Gold"));
            Assert.Equal("0 Dia", TextOf("Dia"));
            Assert.Equal("Flour", Data.FoodData[1].Name);
        }

        [Fact]
        public void QuittingSavesAndAFreshSceneRestoresProgressAndTheField()
        {
            StartGame();
            // The TestMoneyUp button sets both gold and dia to 10000000.
            Click("TestMoneyUp");
            Data.FoodLevel[2] = 4;
            Data.UpgradeLevel[4] = 3;
            var a = PopFood(1);
            var b = PopFood(3);
            Wait(1.2f);
            var where = new Vector2[] { a.transform.position, b.transform.position };
            // QuitNow runs the quit path that writes the save. The following StartGame then
            // rebuilds every object from it.
            Engine.QuitNow();

            StartGame();
            Assert.Equal(10000000, Data.Money);
            Assert.Equal(10000000, Data.Dia);
            Assert.Equal(4, Data.FoodLevel[2]);
            Assert.Equal(3, Data.UpgradeLevel[4]);
            Assert.Equal("10000000 Gold", TextOf("Gold"));
            Assert.Equal(new[] { 1, 3 }, Foods().Select(f => f.Data.ID).OrderBy(i => i));
            // Positions are compared as Vector2, so only x and y have to match the saved spots.
            Assert.All(Foods(), f => Assert.Contains((Vector2)f.transform.position, where));
        }

        [Fact]
        public void TheDeviceLanguagePicksTheTextsAndIsKept()
        {
            var lang = Environment.GetEnvironmentVariable("LANG");
            try
            {
                // On the first start the LANG value picks the language. Korean here gives Korean
                // gold, food and shop texts.
                Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
                StartGame();
                Assert.Equal("0 골드", TextOf("Gold"));
                Assert.Equal("밀가루", Data.FoodData[1].Name);
                Assert.Equal("피버 시간", Data.ShopData[1].Upgrade_Name);

                Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
                // A second start with English LANG stays Korean, because the language chosen on
                // the first run is kept.
                StartGame();
                Assert.Equal(eLanguage.Korean, Data.CurrentLanguage);

                // After the Language pref changes, JsonDataPser and UiAllChangeStart both run
                // before the gold label reads in English.
                UnityEngine.PlayerPrefs.SetInt("Language", (int)eLanguage.English);
                Data.JsonDataPser();
                EventMng.Instance.UiAllChangeStart();
                Assert.Equal("0 Gold", TextOf("Gold"));
            }
            finally { Environment.SetEnvironmentVariable("LANG", lang); }
        }
    }
}
