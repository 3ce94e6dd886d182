using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FeverMagnetAdTests : Play
    {
        /// <summary>
        /// Pops two equal foods and drops one onto the other; the 1.2 s wait comes before every
        /// drag in these tests.
        /// </summary>
        static void MergeTwo(int id)
        {
            var a = PopFood(id);
            var b = PopFood(id);
            Wait(1.2f);
            DragFood(a, b.transform.position);
        }

        [Fact]
        public void AMergeThatFillsTheGaugeStartsFeverWhichPopsFoodsAndEnds()
        {
            StartGame();
            // With the gauge set to 95, a single merge is enough to fill it.
            Find("FiverBar").GetComponent<Slider>().value = 95;
            MergeTwo(1);
            Wait(0.1f);
            Assert.True(Data.FiverOn);
            Assert.False(Shown("MoneyUi"));
            Assert.True(Shown("FiverFire"));
            Assert.False(SoundMng.Instance.HomeBgm.isPlaying);
            Wait(Data.FiverEndTime);
            Assert.False(Data.FiverOn);
            // Fever keeps popping foods for its whole duration, so more than 20 must be on the
            // field when it ends.
            Assert.True(Foods().Count > 20);
            Assert.Equal(0, Find("FiverBar").GetComponent<Slider>().value);
            Assert.True(Shown("MoneyUi"));
            Assert.True(SoundMng.Instance.HomeBgm.isPlaying);
        }

        [Fact]
        public void TheMagnetMergesPairsThenCoolsDown()
        {
            StartGame();
            for (int i = 0; i < 4; i++) PopFood(1);
            Wait(1.2f);
            Click("Magnet");
            Wait(3);
            // Within 3 s the magnet turns the four 1s into two 2s; after 8 more s those two become
            // one 3.
            Assert.Equal(new[] { 2, 2 }, Foods().Select(f => f.Data.ID));
            Assert.True(Data.IsMagnet);
            Wait(8);
            Assert.False(Data.IsMagnet);
            Assert.True(Data.IsMagnetOn);
            Assert.Equal(new[] { 3 }, Foods().Select(f => f.Data.ID));
            Assert.Equal("58", TextOf("MagnetCoolTime"));
            PopFood(1);
            PopFood(1);
            Wait(1.2f);
            // During the cool-down the magnet click does nothing, so the two new 1s stay apart: 1
            // + 2 = 3 foods.
            Click("Magnet");
            Wait(2);
            Assert.False(Data.IsMagnet);
            Assert.Equal(3, Foods().Count);
        }

        [Fact]
        public void TheDiaBoxsAdGivesTenDiaAndTheDogBoxsAdStartsFever()
        {
            StartGame();
            // 126 s is the wait used for an ad box to appear.
            Wait(126);
            Assert.True(Shown("MovieBox"));
            Click("MovieBox");
            Click("MoviePopUpYes");
            Assert.Equal(10, Data.Dia);
            Assert.False(Shown("MovieBox"));
            Wait(126);
            Click("MovieDog");
            Click("MovieDogPopUpYes");
            Assert.True(Data.FiverOn);
        }

        [Fact]
        public void DecliningTheDiaBoxBringsTheDogBoxNext()
        {
            StartGame();
            Wait(126);
            Click("MovieBox");
            Click("MoviePopUpNo");
            Assert.Equal(0, Data.Dia);
            Wait(126);
            Assert.True(Shown("MovieDog"));
        }

        [Fact]
        public void NewFoodsPostThePopularScoreAndTheThirdFoodTheAchievement()
        {
            StartGame();
            MergeTwo(1);
            Wait(0.2f);
            // The score posted is the number of foods found: Flour plus the merged Dough makes 2.
            Assert.Equal("leaderboard CggIjsuh1AgQAhAH: 2", Board("FoodBoard"));
            IAchievement[] achievements = null;
            // The result is read right after the call, so the callback has to run synchronously in
            // this host.
            Social.LoadAchievements(a => achievements = a);
            Assert.DoesNotContain(achievements, a => a.id == "CggIjsuh1AgQAhAD");
            Click("TestNextPopUp");
            Social.LoadAchievements(a => achievements = a);
            Assert.Contains(achievements, a => a.id == "CggIjsuh1AgQAhAD" && a.percentCompleted == 100);
        }
    }
}
