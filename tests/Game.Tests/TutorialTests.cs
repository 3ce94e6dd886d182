/*
 * Walks the first-game tutorial and the one-time tips. The guide's text advances through TextData
 * 107 to 111 as each step is done: five mixer taps, a merge drag, the magnet and a drag to a
 * target, followed by the character choice. Only that choice moves TutorialProgress, and a saved
 * pick skips the tutorial on later starts.
 */
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : Play
    {
        [Fact]
        public void ANewGamePlaysTheTutorialToTheCharacterChoiceAndAPickIsKept()
        {
            StartGame();
            Wait(1);
            Assert.Equal(Data.TextData[107], TextOf("JamesonText"));
            Click("Jameson");
            for (int i = 0; i < 5; i++) Click("TutorialMixer");
            Wait(2.5f);
            Assert.Equal(Data.TextData[108], TextOf("JamesonText"));
            Click("Jameson");
            // The drag from (-1, -1) to (1, -1) merges the two tutorial foods.
            Host.Commands.Drag(-1, -1, 1, -1);
            Wait(2.5f);
            Assert.True(Shown("JamesonText"));
            Assert.Equal(Data.TextData[109], TextOf("JamesonText"));
            Click("Jameson");
            Click("TutorialMagnet");
            Wait(5);
            Assert.Equal(Data.TextData[110], TextOf("JamesonText"));
            Click("Jameson");
            Host.Commands.Drag(0, -1, 0.75f, 2.4f);
            Wait(2.5f);
            Assert.Equal(Data.TextData[111], TextOf("JamesonText"));
            Click("Jameson");
            Wait(2.5f);
            Assert.True(Shown("CharaterChoise"));
            // TutorialProgress stays 0 throughout every step up to the character choice.
            Assert.Equal(0, Data.TutorialProgress);

            // Picking Charater1 stores 1 as the pick, sets progress to 1 and sets the profile to
            // ChefIcon2.
            Click("Charater1");
            Assert.Equal(1, Data.TutorialProgress);
            Assert.Equal(1, Data.UserPickCharagerNumber);
            Assert.Equal("ChefIcon2", Find("ProfileImage").GetComponent<UnityEngine.UI.Image>().sprite.name);

            // A restart after the pick shows neither the guide nor the choice. The rival image
            // follows the pick.
            StartGame();
            Wait(1);
            Assert.False(Shown("Jameson"));
            Assert.False(Shown("CharaterChoise"));
            Assert.True(Shown("ProfileImage"));
            Assert.Equal("RivalFight2", Data.FightImg[0].name);
        }

        [Fact]
        public void ADroppedTutorialFoodThatMissesTheTargetDoesNotGoOn()
        {
            StartGame();
            Wait(1);
            Click("Jameson");
            for (int i = 0; i < 5; i++) Click("TutorialMixer");
            Wait(2.5f);
            Click("Jameson");
            // A drag that ends at (-1, 1) instead of on the target hides the guide's text and
            // leaves the target showing, so the tutorial does not advance.
            Host.Commands.Drag(-1, -1, -1, 1);
            Wait(2.5f);
            Assert.False(Shown("JamesonText"));
            Assert.True(Shown("TutorialTarget"));
        }

        [Fact]
        public void ATipShowsOnceAndItsTouchClosesIt()
        {
            StartGame();
            Click("MenuSlide");
            Wait(0.5f);
            Click("FoodMenu");
            // The first food upgrade shows tip 121 after 1.5 seconds. Touching it closes it and
            // stores Tuto1 as 1, so opening the info popup later does not bring it back.
            Click("Upgrade1");
            Wait(1.5f);
            Assert.Equal(Data.TextData[121], TextOf("Jameson2Text"));
            Click("Jameson2");
            Assert.False(Shown("Jameson2"));
            Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("Tuto1"));
            Click("Info1");
            Wait(1.5f);
            Assert.False(Shown("Jameson2"));
        }
    }
}
