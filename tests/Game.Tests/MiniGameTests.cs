/*
 * Plays the stacking mini game that the slide menu opens in its own scene. Drops are timed by
 * stepping frames until the moving pan is over a chosen x. Tests check the score text, the win or
 * loss popup, the dia reward, the screenshot and the return to GameScene with the reward kept.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MiniGameTests : Play
    {
        void OpenMiniGame()
        {
            // Opens the mini game from the slide menu, then waits 1 second for the MiniGame scene
            // to load.
            StartGame();
            Click("MenuSlide");
            Wait(0.5f);
            Click("MiniGameMenu");
            Wait(1);
        }

        static void DropAt(float x)
        {
            // Steps at most 600 frames until the pan is within 0.25 of x, then taps and allows 2.5
            // seconds for the drop. If the pan never gets there it taps anyway.
            var pan = Find("Pan").transform;
            for (int i = 0; i < 600 && Mathf.Abs(pan.position.x - x) > 0.25f; i++) Engine.Frame();
            Host.Commands.Tap(0, 0);
            Wait(2.5f);
        }

        /// <summary>
        /// Looked up on every use because loading a scene replaces the manager.
        /// </summary>
        static MiniGameMng Game => Object.FindObjectOfType<MiniGameMng>();

        [Fact]
        public void TheMenuStartsTheMiniGameWithARewardByLevel()
        {
            OpenMiniGame();
            Assert.Equal("MiniGame", SceneManager.GetActiveScene().name);
            Assert.Equal(eGameMode.MiniGame, Data.CurrentGameMode);
            // A new mini game starts with a Clear target of 10, a reward of 10 and a score label
            // of "0 / 10".
            Assert.Equal(10, Game.Clear);
            Assert.Equal(10, Game.reward);
            Assert.Equal("0 / 10", TextOf("Score"));
        }

        [Fact]
        public void DropsOverTheStackCountAndAMissEndsTheGameLost()
        {
            OpenMiniGame();
            // Drops at x = 0 land on the stack and count. The drop at x = 2.8 misses and ends the
            // game 5 seconds later with loss text 43 and no dia paid.
            DropAt(0);
            DropAt(0);
            Assert.Equal("2 / 10", TextOf("Score"));
            DropAt(2.8f);
            Wait(5);
            Assert.True(Shown("PopUp"));
            Assert.Equal("2 / 10", TextOf("ClearSize"));
            Assert.Equal(Data.TextData[43], TextOf("ClearTalk"));
            Assert.Equal(0, Data.Dia);
        }

        [Fact]
        public void ReachingClearPaysTheRewardWhichTheGameKeepsAfterTheReturn()
        {
            OpenMiniGame();
            // Lowering Clear to 1 lets a single stacked drop reach it. The miss then ends the game
            // with win text 42 and pays the reward of 10 dia.
            Game.Clear = 1;
            DropAt(0);
            DropAt(2.8f);
            Wait(5);
            Assert.Equal(Data.TextData[42], TextOf("ClearTalk"));
            Assert.Equal(10, Data.Dia);

            Click("ScreenShotButton");
            Wait(1);
            // The capture is written to the test's own persistent data folder.
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Capture.png")));
            Assert.True(Shown("ScreenShotDate"));
            Click("ScreenShotClose");
            // Back in GameScene the 10 dia is kept and the mode is Home. The board button reports
            // the best score of 1.
            Click("MiniGameEnd");
            Wait(3);
            Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
            Assert.Equal(10, Data.Dia);
            Assert.Equal(eGameMode.Home, Data.CurrentGameMode);
            Assert.Equal("10 Dia", TextOf("Dia"));
            Assert.Equal("leaderboard CggIjsuh1AgQAhAI: 1", Board("BergerBoard"));
        }

        [Fact]
        public void TheRetryAfterAnAdStartsOverOnlyOnce()
        {
            OpenMiniGame();
            DropAt(0);
            DropAt(2.8f);
            Wait(5);
            // Retrying after a loss closes the popup and resets the score. After the second loss
            // the button shows RetryOff, and a tap on it leaves the popup open.
            Click("MovieRetry");
            Assert.False(Shown("PopUp"));
            Assert.Equal("0 / 10", TextOf("Score"));
            DropAt(2.8f);
            Wait(5);
            Assert.Equal("RetryOff", Find("MovieRetry").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Click("MovieRetry");
            Assert.True(Shown("PopUp"));
        }
    }
}
