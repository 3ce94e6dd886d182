using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test is a fresh run of the game on the host's scenes, with its own save folder.</summary>
    public abstract class Play : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance gives each test its own save folder, deleted again in
        /// Dispose.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected Play()
        {
            Engine.Reset();
            // Saves go to this test's folder, so one test's prefs never reach another.
            Application.persistentDataPath = Folder;
            Scenes.Register();
        }

        public void Dispose()
        {
            // Any error the engine logged during the test fails it here.
            Assert.Empty(Engine.Errors);
            Engine.Reset();
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }

        /// <summary>A restart: the objects go, the saved prefs stay.</summary>
        protected void Restart(string scene)
        {
            // Errors from before the restart fail the test rather than being reset away.
            Assert.Empty(Engine.Errors);
            Engine.Reset();
            SceneManager.LoadScene(SceneIndex(scene));
            Engine.Frame();
        }

        /// <summary>
        /// The position in this list is used as the scene's build index, so the order matters; an
        /// unlisted name gives -1.
        /// </summary>
        static int SceneIndex(string name) => Array.IndexOf(new[] { "FristScene", "LoadScene", "GameScene", "MiniGame" }, name);

        protected static void Wait(float seconds) => Engine.Run(seconds);
        protected static GameObject Find(string name) => Engine.AllObjects().FirstOrDefault(g => g.name == name);
        protected static bool Shown(string name) => Engine.AllObjects().Any(g => g.name == name && g.activeInHierarchy);
        protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
        protected static void Click(string name) => Assert.True(Commands.Click(name), "no active button " + name);

        /// <summary>What the option popup's board button NAME prints.</summary>
        protected static string Board(string name)
        {
            var shown = new StringWriter();
            var stdout = Console.Out;
            // The board button prints to the console, so output is captured only around these
            // three clicks.
            Console.SetOut(shown);
            Click("Option");
            Click(name);
            Click("OptionClose");
            Console.SetOut(stdout);
            return shown.ToString().Trim();
        }

        // ---- the play screen ----
        protected static DataMng Data => DataMng.Instance;

        /// <summary>A new game opened on GameScene.</summary>
        protected void StartGame()
        {
            Restart("GameScene");
            Wait(0.1f);
        }

        /// <summary>
        /// A map of -1 means the current map.
        /// </summary>
        protected static List<FoodCtrl> Foods(int map = -1) =>
            FoodMng.Instance.FoodCurrentList[map < 0 ? Data.CurrentMapConverter() : map].Select(f => f.GetComponent<FoodCtrl>()).ToList();

        /// <summary>A food popped by the blender, then made the wanted one as a restored food is.</summary>
        protected static FoodCtrl PopFood(int id)
        {
            FoodMng.Instance.pop();
            // The newly popped food is taken to be the last in the list.
            var food = Foods().Last();
            // WantFood takes a zero-based id, so PopFood(1) calls WantFood(0).
            food.WantFood(id - 1);
            return food;
        }

        protected static void DragFood(FoodCtrl from, Vector3 to)
        {
            var p = from.transform.position;
            Commands.Drag(p.x, p.y, to.x, to.y);
        }
    }
}
