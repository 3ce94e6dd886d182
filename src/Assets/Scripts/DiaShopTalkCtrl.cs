/*
 * Each time the object is enabled, one of six TextData lines is picked at random and shown on the
 * attached Text, in the shared font. Awake builds the list once. OnEnable overwrites every slot
 * from TextData before picking, so the shown line matches TextData as it stands at that moment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiaShopTalkCtrl : MonoBehaviour
{
    Text mMyText;

    List<string> TalkContents;

    private void Awake()
    {
        mMyText = GetComponent<Text>();
        TalkContents = new List<string>();
        TalkContents.Add(DataMng.Instance.TextData[50]);
        TalkContents.Add(DataMng.Instance.TextData[51]);
        TalkContents.Add(DataMng.Instance.TextData[52]);
        TalkContents.Add(DataMng.Instance.TextData[53]);
        TalkContents.Add(DataMng.Instance.TextData[54]);
        TalkContents.Add(DataMng.Instance.TextData[55]);
    }

    private void OnEnable()
    {
        mMyText.font = DataMng.Instance.MyFont;

        TalkContents[0] = DataMng.Instance.TextData[50];
        TalkContents[1] = DataMng.Instance.TextData[51];
        TalkContents[2] = DataMng.Instance.TextData[52];
        TalkContents[3] = DataMng.Instance.TextData[53];
        TalkContents[4] = DataMng.Instance.TextData[54];
        TalkContents[5] = DataMng.Instance.TextData[55];

        // Random.Range with int arguments excludes the upper bound, so with six entries the index
        // runs from 0 to 5.
        mMyText.text = TalkContents[Random.Range(0, TalkContents.Count)];
    }
}
