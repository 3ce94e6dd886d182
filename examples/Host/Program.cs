using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>Plays the engine's part: loads scene 0, runs frames, and takes the player's commands from stdin.</summary>
    public static class Program
    {
        public static void Main()
        {
            Scenes.Register();
            SceneManager.sceneLoaded += name => Console.WriteLine("scene: " + name);
            SceneManager.LoadScene(0);

            string line;
            while (!Application.isQuitting && (line = Console.ReadLine()) != null)
                if (!Commands.Run(line)) Console.WriteLine("unknown command: " + line);

            Engine.QuitNow();
        }
    }
}
