using UnityEngine;

// 튜토리얼 끝에 고르는 캐릭터
public class CharaterChoiseCtrl : MonoBehaviour
{
    public Sprite[] IconImage;      // 프로필
    public Sprite[] FightImage;     // 격투 캐릭터
    public Sprite[] FightNpcImage;  // 격투 상대

    void Start()
    {
        // 이미 고른 캐릭터가 있으면 적용하고 닫는다
        if (DataMng.Instance.TutorialProgress >= 1)
        {
            CharaterPick(DataMng.Instance.UserPickCharagerNumber);
        }
    }

    public void CharaterPick(int Number)
    {
        DataMng.Instance.UserPickCharagerNumber = Number;
        DataMng.Instance.TutorialProgress = 1;

        EventMng.Instance.CharaterDataInit(IconImage[Number], FightImage[Number], FightNpcImage[Number]);

        gameObject.SetActive(false);

        SaveLoadMng.Instance.Save();
    }
}
