/*
 * Follows the first scene's intro. On a first run it passes through its phases on timed taps and
 * then loads LoadScene. The Intro pref gates it: it stays 0 until the last tap sets it to 1, and a
 * run that finds it set skips straight to loading and then to GameScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : Play
    {
        [Fact]
        public void FirstRunPlaysTheIntroThroughItsFourPhasesToLoading()
        {
            Restart("FristScene");
            // Each phase waits its full time before a tap advances it.
            Wait(10);
            Assert.True(Shown("Image01_Text_02"));
            Host.Commands.Tap(0, 0);
            Wait(9);
            Assert.False(Shown("Image01_Text_01"));
            Assert.True(Shown("Image01_Text_04"));
            Host.Commands.Tap(0, 0);
            Wait(9);
            Assert.True(Shown("Image01_Text_07"));
            // Intro is still 0 in the last phase. Only the final tap that leaves for LoadScene
            // sets it to 1.
            Assert.Equal(0, PlayerPrefs.GetInt("Intro"));
            Host.Commands.Tap(0, 0);
            Wait(0.2f);
            Assert.Equal("LoadScene", SceneManager.GetActiveScene().name);
            Assert.Equal(1, PlayerPrefs.GetInt("Intro"));
        }

        [Fact]
        public void LaterRunGoesStraightToLoadingWhichOpensTheGame()
        {
            PlayerPrefs.SetInt("Intro", 1);
            Restart("FristScene");
            Wait(0.1f);
            Assert.Equal("LoadScene", SceneManager.GetActiveScene().name);
            Wait(5);
            Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TouchesBeforeTheButtonShowsDoNotSkipAPhase()
        {
            Restart("FristScene");
            // A tap 3 seconds in comes before the phase's button shows, so 9 seconds in the first
            // phase's text 02 is still up and text 03 is not.
            Wait(3);
            Host.Commands.Tap(0, 0);
            Wait(6);
            Assert.True(Shown("Image01_Text_02"));
            Assert.False(Shown("Image01_Text_03"));
        }
    }
}
