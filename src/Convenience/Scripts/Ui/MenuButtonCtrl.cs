/*
 * Menu buttons act only from the Home mode. A normal button stores its Mode as the shared game
 * mode, shows its panel and hides the home objects, and Close reverses those three steps. The
 * minigame button instead sets the goal and reward, saves, hides the food sprites and loads the
 * MiniGame scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// 메뉴 버튼 : 트럭, 음식, 상점 화면을 열고 닫는다. 미니게임은 씬을 바꾼다
public class MenuButtonCtrl : MonoBehaviour {

    public eGameMode Mode;
    public GameObject Panel;

    public void ButtonDown()
    {
        if (DataMng.Instance.CurrentGameMode != eGameMode.Home)
            return;

        SoundMng.Instance.Play_UI_PopUp();

        if (Mode == eGameMode.MiniGame)
        {
            MiniGameStart();
            return;
        }

        DataMng.Instance.CurrentGameMode = Mode;
        Panel.SetActive(true);
        EventMng.Instance.HomeObjecktActive(false);

        if (Mode == eGameMode.Truck && PlayerPrefs.GetInt("Tuto2", 0) == 0)
        {
            EventMng.Instance.Tutorial.GetComponent<TutorialButtonCtrl>().Tutorial_Truck_Button_Down();
        }
    }

    public void Close()
    {
        Panel.SetActive(false);
        DataMng.Instance.CurrentGameMode = eGameMode.Home;
        EventMng.Instance.HomeObjecktActive(true);
    }

    void MiniGameStart()
    {
        // Both values grow with MiniGameLevel: at level 3 the stack goal is 13 and the diamond
        // reward is 16.
        DataMng.Instance.Clear = 10 + DataMng.Instance.MiniGameLevel;      // 쌓아야 하는 개수
        DataMng.Instance.reward = 10 + DataMng.Instance.MiniGameLevel * 2; // 보상 다이아
        DataMng.Instance.CurrentGameMode = eGameMode.MiniGame;

        SaveLoadMng.Instance.Save();
        SaveLoadMng.Instance.FoodSave();
        FoodMng.Instance.SpriteActive(false);

        SceneManager.LoadSceneAsync("MiniGame");
    }
}
