/*
 * Registers the four scene builders by name, so index 0 is FristScene, and gives eight manager
 * types fixed execution order values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Scenes
    {
        /// <summary>Registers the four scenes in build order and the script execution order (the managers first).</summary>
        public static void Register()
        {
            SceneManager.Register("FristScene", FirstScenes.Frist);
            SceneManager.Register("LoadScene", FirstScenes.Load);
            SceneManager.Register("GameScene", GameScene.Build);
            SceneManager.Register("MiniGame", MiniGameScene.Build);

            var order = new[] { typeof(SaveLoadMng), typeof(DataMng), typeof(EventMng), typeof(FoodMng), typeof(SoundMng), typeof(UnityAdsMng), typeof(SocialMng), typeof(FirebaseMng) };
            // i - 100 gives SaveLoadMng -100, DataMng -99, and so on up to FirebaseMng -93.
            for (int i = 0; i < order.Length; i++) Engine.ExecutionOrder[order[i]] = i - 100;
        }
    }
}
