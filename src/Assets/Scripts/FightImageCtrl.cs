/*
 * Each time the object is enabled, a random sprite is picked from DataMng.FightImg, sized
 * natively, and given a matching name label and scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightImageCtrl : MonoBehaviour
{
    public Text NpcName;

    private void OnEnable()
    {
        NpcName.font = DataMng.Instance.MyFont;
        int a = Random.Range(0, DataMng.Instance.FightImg.Length);
        GetComponent<Image>().sprite = DataMng.Instance.FightImg[a];
        GetComponent<Image>().SetNativeSize();

        // Index 0 gets a negative x scale, which mirrors the sprite horizontally. Any index above
        // 1 matches no case and keeps the previous scale and name text.
        switch (a)
        {
            case 0:
                transform.localScale = new Vector3(-0.6f, 0.6f, 1);
                NpcName.text = DataMng.Instance.TextData[34];
                break;

            case 1:
                transform.localScale = new Vector3(0.6f, 0.6f, 1);
                NpcName.text = DataMng.Instance.TextData[35];
                break;
        }
    }
}
