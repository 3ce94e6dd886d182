using UnityEngine;

// 게임 중 도움말 : 제임슨이 한 번씩 알려준다 (Tuto1 음식, Tuto2 트럭, Tuto3 마지막 맵)
public class TutorialButtonCtrl : MonoBehaviour
{
    public bool IsJameson;
    public TutorialJamson2Ctrl Jameson;

    string mTutorialKey;

    public void Tutorial_Food_Button_Down()
    {
        JamesonOn(0, "Tuto1");
    }

    public void Tutorial_Truck_Button_Down()
    {
        JamesonOn(1, "Tuto2");
    }

    public void KoreanTutorialOn()
    {
        JamesonOn(2, "Tuto3");
    }

    void JamesonOn(int Number, string Key)
    {
        if (mTutorialKey != null || PlayerPrefs.GetInt(Key, 0) != 0)
            return;

        mTutorialKey = Key;
        Jameson.gameObject.SetActive(true);
        Jameson.JamesonActive(Number);
    }

    // 제임슨을 터치하면 닫히고 다시 나오지 않는다
    public void Tutorial_Jamson_Button_Down()
    {
        if (!IsJameson)
            return;

        PlayerPrefs.SetInt(mTutorialKey, 1);
        Jameson.gameObject.SetActive(false);
        IsJameson = false;
        mTutorialKey = null;
    }
}
