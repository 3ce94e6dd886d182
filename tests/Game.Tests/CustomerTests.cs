using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CustomerTests : Play
    {
        [Fact]
        public void ACustomerPaysAFoodsPriceAfterCustomerTime()
        {
            StartGame();
            PopFood(3);
            Wait(Data.CustomerTime + 0.2f);
            // A new game starts with 0 gold, so the whole 45 is this one customer's payment; the
            // extra 0.2 s makes sure the customer timer has run out.
            Assert.Equal(45, Data.Money);
            Assert.Equal("+ 45", TextOf("MoneyUpText"));
            Assert.Equal("45 Gold", TextOf("Gold"));
        }

        [Fact]
        public void TheDifficultCustomerPaysDoubleForTheWishedFoodAndIsAngeredByAnother()
        {
            StartGame();
            var wished = PopFood(1);
            var other = PopFood(2);
            Click("TestDifficult");
            // The difficult customer's image needs about a second to appear after the test button.
            Wait(1);
            Assert.True(Data.isDifficultImage);
            Assert.Equal(1, Data.DifficultFoodNumber);
            Assert.Equal("Food1", Find("WishFood").GetComponent<SpriteRenderer>().sprite.name);
            Wait(4);
            // Money is read only after these waits, so the comparisons below measure just the two
            // drags.
            int money = Data.Money;

            // (0.75, 2.5) is where a dragged food reaches the customer; the wrong food is refused,
            // so both foods stay on the field.
            DragFood(other, new Vector3(0.75f, 2.5f, 0));
            Assert.True(Shown("Angry"));
            Assert.Equal(2, Foods().Count);
            Assert.Equal(money, Data.Money);

            // The state value is set to 30 first, so the +5 from serving the wished food can be
            // checked exactly (30 -> 35).
            Data.CustomerStateValue[0] = 30;
            DragFood(wished, new Vector3(0.75f, 2.5f, 0));
            Assert.Equal(money + 10, Data.Money);
            Assert.Equal(35, Data.CustomerStateValue[0]);
            Assert.Equal(eCustomerState.Nomal, Data.CustomerState[0]);
            Assert.False(Data.IsDifficult);
            Assert.Equal(new[] { 2 }, Foods().Select(f => f.Data.ID));
            // Once the customer time passes after serving, the wish bubble and the difficult image
            // must be gone.
            Wait(Data.CustomerTime);
            Assert.False(Data.isDifficultImage);
            Assert.False(Shown("CustomerWish"));
        }

        [Fact]
        public void AFullFieldWithGoldBringsTheFestivalWhichChargesAndEndsWithACoolDown()
        {
            StartGame();
            Click("TestMoneyUp");
            // TestMoneyUp gives 10,000,000 gold and 12 foods make the field full (12/12); both are
            // needed before the mixer offers the festival.
            for (int i = 0; i < 12; i++) PopFood(1);
            Click("Mixer");
            Wait(2.5f);
            Assert.True(Shown("FestivalYes"));
            Click("FestivalYes");
            Assert.True(Data.IsFestival);
            // Accepting the festival costs 1000 gold: 10,000,000 - 1000 = 9,999,000.
            Assert.Equal(10000000 - 1000, Data.Money);
            Assert.Equal("-1000", TextOf("FestivalGain"));
            Wait(30);
            Assert.True(Data.isDifficultImage);
            // 30 + 31 s: by now the festival and its cool-down flag must both be cleared.
            Wait(31);
            Assert.False(Data.IsFestival);
            Assert.False(Data.IsGranfartehr);
            Assert.False(Shown("FestivalTime"));
        }

        [Fact]
        public void DecliningTheFestivalStartsItsCoolDown()
        {
            StartGame();
            Click("TestMoneyUp");
            for (int i = 0; i < 12; i++) PopFood(1);
            Click("Mixer");
            Wait(2.5f);
            Click("FestivalNo");
            Assert.False(Shown("Granfartehr"));
            Assert.False(Shown("Festival"));
            Assert.False(Data.IsGranfartehr);
            // A second mixer press right after declining must not bring the prompt back, because
            // the cool-down is running.
            Click("Mixer");
            Wait(2.5f);
            Assert.False(Shown("Granfartehr"));
        }

        [Fact]
        public void AFightHoldsTheEventsUntilItIsClosed()
        {
            StartGame();
            PopFood(1);
            Click("TestFight");
            Assert.True(Shown("FightNpc"));
            // 70 s is long enough that a difficult customer would normally arrive; during the
            // fight none may.
            Wait(70);
            Assert.False(Data.IsDifficult);
            Click("FightClose");
            Assert.False(Data.FightOn);
            Assert.False(Shown("Fight"));
            // After the fight is closed, 6 s are enough for the held events to resume.
            Wait(6);
            Assert.True(Data.IsDifficult);
        }
    }
}
