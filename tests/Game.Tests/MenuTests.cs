/*
 * Exercises the slide menu's panels: food upgrades and food info, truck upgrades, pans bought with
 * dia, dia bought from the store, the memorial of endings, and the back-key quit prompt. Every
 * panel test opens from a fresh GameScene through Open. The checks read the DataMng singleton, the
 * UI labels and the sprite names.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : Play
    {
        void Open(string menu)
        {
            // Opens the slide menu and waits 0.5 seconds before clicking, so the target menu
            // button is active when the click arrives.
            Click("MenuSlide");
            Wait(0.5f);
            Click(menu);
        }

        [Fact]
        public void AFoodsGiftComesOnceAndUpgradesTakeGoldUpToTheMaxLevel()
        {
            StartGame();
            Open("FoodMenu");
            Assert.Equal(eGameMode.Food, Data.CurrentGameMode);
            Assert.True(Shown("Dog"));
            // The first tap on a food's upgrade gives a one-time gift of 2 dia instead of spending
            // gold. The price label then reads 30.
            Click("Upgrade1");
            Assert.Equal(2, Data.Dia);
            Assert.Equal("30", TextOf("Price1"));

            // With 0 gold the second tap fails. Dia and the level stay the same and the shop's
            // failure text shows.
            Click("Upgrade1");
            Assert.Equal(2, Data.Dia);
            Assert.Equal(1, Data.FoodLevel[1]);
            Assert.True(Shown("BuyFailureText_Food"));

            // With 100 gold the upgrade costs 30, leaving 70. The level rises to 2, the next price
            // reads 40, and the first field food's sale price becomes 6.
            Data.Money = 100;
            Click("Upgrade1");
            Assert.Equal(70, Data.Money);
            Assert.Equal(2, Data.FoodLevel[1]);
            Assert.Equal("40", TextOf("Price1"));
            Assert.Equal(6, Data.FoodList[0].GetComponent<FoodCtrl>().Data.Price);

            // Level 10 is the cap. A tap at level 10 changes neither the level nor the gold.
            Data.FoodLevel[1] = 10;
            Click("Upgrade1");
            Assert.Equal(10, Data.FoodLevel[1]);
            Assert.Equal(70, Data.Money);

            Click("FoodClose");
            Assert.Equal(eGameMode.Home, Data.CurrentGameMode);
            Assert.False(Shown("Dog"));
        }

        [Fact]
        public void TheInfoPopupAndTheLastMapsListShowFoundFoodsOnly()
        {
            StartGame();
            Open("FoodMenu");
            Click("Info1");
            Assert.Equal("Flour", TextOf("FoodInfoName"));
            Click("FoodInfoClose");
            Click("FoodClose");

            // On the Max map the food menu opens the last-foods list. With FindFoodNumber at 46,
            // entry 46 is white and opens its info, while entry 47 opens nothing.
            Data.CurrentMap = eMap.Max;
            Data.FindFoodNumber = 46;
            Click("FoodMenu");
            Assert.True(Shown("LastFoodList"));
            Assert.Equal(Color.white, Find("LastFood46").GetComponent<Image>().color);
            Click("LastFood47");
            Assert.False(Shown("FoodInfoPopUp"));
            Click("LastFood46");
            Assert.Equal(Data.FoodData[46].Name, TextOf("FoodInfoName"));
        }

        [Fact]
        public void ATruckUpgradeAppliesItsSpecAndTheTruckGrows()
        {
            StartGame();
            Open("TruckMenu");
            // The first tap raises truck upgrade 4 to level 1 and sets CustomerTime to 4. The
            // second tap costs 1400 of the 5000 gold and lowers CustomerTime to 3.8, which is
            // compared to 3 decimals because it is a float.
            Click("TruckUpgrade4");
            Assert.Equal(1, Data.UpgradeLevel[4]);
            Assert.Equal(4f, Data.CustomerTime);

            Data.Money = 5000;
            Click("TruckUpgrade4");
            Assert.Equal(2, Data.UpgradeLevel[4]);
            Assert.Equal(3.8f, Data.CustomerTime, 3);
            Assert.Equal(5000 - 1400, Data.Money);
            Assert.Equal("2", TextOf("TruckItemLevel4"));

            // One tap on upgrade 6 leaves it at level 2, and the Truck2 image is enabled with its
            // sprite.
            Click("TruckUpgrade6");
            Assert.Equal(2, Data.UpgradeLevel[6]);
            Assert.True(Find("Truck2").GetComponent<Image>().enabled);
            Assert.Equal("Truck2", Find("Truck2").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void PansAreBoughtWithDiaAndUsed()
        {
            StartGame();
            Open("ShopMenu");
            // With 0 dia the pan buy fails. At 60 dia it costs 50, leaving 10, and the buy button
            // turns into a use button.
            Click("PanBuy1");
            Assert.False(Data.Dia_Pan_Have[1]);
            Assert.True(Shown("BuyFailureText_Shop"));

            Data.Dia = 60;
            Click("PanBuy1");
            Assert.Equal(10, Data.Dia);
            Assert.True(Shown("PanUse1"));
            Assert.False(Shown("PanBuy1"));
            // Using pan 1 sets CurrentPan to 1, swaps the pan sprite and shows pan 0's use button
            // so that pan can be picked again.
            Click("PanUse1");
            Assert.True(Shown("PanUse0"));
            Assert.Equal(1, Data.CurrentPan);
            Assert.Equal("Pan2", Find("Pan").GetComponent<SpriteRenderer>().sprite.name);
        }

        [Fact]
        public void ADiaPurchaseCreditsOnlyWhenTheStorePays()
        {
            StartGame();
            Open("ShopMenu");
            // While FakeStore does not pay, the 100 dia button credits nothing. Once
            // SetPaidForTests(true) is set, the same tap credits 100.
            Click("Dia100");
            Assert.Equal(0, Data.Dia);
            FakeStore.SetPaidForTests(true);
            Click("Dia100");
            Assert.Equal(100, Data.Dia);
        }

        [Fact]
        public void TheMemorialReplaysAHappyCustomersEnding()
        {
            StartGame();
            // A Happy first customer together with an unlocked second stage makes the first
            // memorial slot show its customer sprite.
            Data.CustomerState[0] = eCustomerState.Happy;
            Data.FindFrom[1] = true;
            Wait(1);
            Click("MemorialOpen");
            Wait(1.1f);
            Assert.Equal("Customer17", Find("Memorial1").GetComponent<Image>().sprite.name);
            Click("Memorial1");
            Wait(3);
            Assert.Equal("Ending1", Find("EndingImage").GetComponent<Image>().sprite.name);
            // Closing a replayed ending hides Ending, Hand and Fade, unlike the first ending in
            // FieldTests, which leaves Hand showing.
            Click("Ending");
            Wait(3);
            Assert.False(Shown("Ending"));
            Assert.False(Shown("Hand"));
            Assert.False(Shown("Fade"));
        }

        [Fact]
        public void TheBackKeyAsksAndQuittingSaves()
        {
            StartGame();
            Data.Money = 1234;
            Open("FoodMenu");
            // The Escape key opens the quit prompt even inside the food menu. GameQuit sets
            // isQuitting and saves the 1234 gold, and the next start opens in Home mode.
            Host.Commands.Run("key Escape");
            Click("GameQuit");
            Assert.True(Application.isQuitting);
            StartGame();
            Assert.Equal(1234, Data.Money);
            Assert.Equal(eGameMode.Home, Data.CurrentGameMode);
            Open("FoodMenu");
            Assert.Equal(eGameMode.Food, Data.CurrentGameMode);
        }
    }
}
