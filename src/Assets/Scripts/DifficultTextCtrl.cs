/*
 * A customer speech bubble is shown whose sprite and line depend on the current map slot and that
 * slot's customer mood, and it hides itself after four seconds. Awake caches fifteen TextData
 * lines in order, three per map slot, and hides Deco. OnEnable starts TextOn, which picks the
 * entry, waits, turns Deco off and deactivates its own GameObject. Because it deactivates itself,
 * every later enable replays the whole sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DifficultTextCtrl : MonoBehaviour
{
    public Text Customer_Talk_Text;
    public Sprite[] TalkImageList;
    public GameObject Deco;

    /// <summary>
    /// Created once and reused by every run of TextOn as its four-second wait.
    /// </summary>
    WaitForSeconds DelayTime;


    /// <summary>
    /// The index is the map slot times three plus a mood offset (Sad 0, Nomal 1, Happy 2). For
    /// example, slot 3 with a Happy customer reads TextList[11], which Awake filled from
    /// TextData[140].
    /// </summary>
    List<string> TextList;

    Image MyImage;

    private void Awake()
    {
        DelayTime = new WaitForSeconds(4);
        MyImage = GetComponent<Image>();
        TextList = new List<string>();
        // Deco starts hidden; only the Happy branches in TextOn turn it on, and TextOn hides it
        // again before finishing.
        Deco.SetActive(false);

        TextList.Add(DataMng.Instance.TextData[129]);
        TextList.Add(DataMng.Instance.TextData[130]);
        TextList.Add(DataMng.Instance.TextData[131]);
        TextList.Add(DataMng.Instance.TextData[132]);
        TextList.Add(DataMng.Instance.TextData[133]);
        TextList.Add(DataMng.Instance.TextData[134]);
        TextList.Add(DataMng.Instance.TextData[135]);
        TextList.Add(DataMng.Instance.TextData[136]);
        TextList.Add(DataMng.Instance.TextData[137]);
        TextList.Add(DataMng.Instance.TextData[138]);
        TextList.Add(DataMng.Instance.TextData[139]);
        TextList.Add(DataMng.Instance.TextData[140]);
        TextList.Add(DataMng.Instance.TextData[141]);
        TextList.Add(DataMng.Instance.TextData[142]);
        TextList.Add(DataMng.Instance.TextData[143]);

        Customer_Talk_Text.font = DataMng.Instance.MyFont;
    }

    private void OnEnable()
    {
        StartCoroutine(TextOn());
    }

    /// <summary>
    /// The sprite depends only on the mood (TalkImageList[0] for Sad, [1] for Nomal, [2] for
    /// Happy), while the text depends on both slot and mood; each slot reads its own CustomerState
    /// entry.
    /// </summary>
    IEnumerator TextOn()
    {
        // A slot outside 0 to 4, or a mood other than the three handled, matches no case. The
        // previous sprite and text stay in place, and the delay and hide below still run.
        switch (DataMng.Instance.CurrentMapConverter())
        {
            case 0:
                switch (DataMng.Instance.CustomerState[0])
                {
                    case eCustomerState.Sad:
                        MyImage.sprite = TalkImageList[0];
                        Customer_Talk_Text.text = TextList[0];
                        break;
                    case eCustomerState.Nomal:
                        MyImage.sprite = TalkImageList[1];
                        Customer_Talk_Text.text = TextList[1];
                        break;
                    case eCustomerState.Happy:
                        Deco.SetActive(true);
                        MyImage.sprite = TalkImageList[2];
                        Customer_Talk_Text.text = TextList[2];
                        break;
                }
                break;

            case 1:
                switch (DataMng.Instance.CustomerState[1])
                {
                    case eCustomerState.Sad:
                        MyImage.sprite = TalkImageList[0];
                        Customer_Talk_Text.text = TextList[3];
                        break;
                    case eCustomerState.Nomal:
                        MyImage.sprite = TalkImageList[1];
                        Customer_Talk_Text.text = TextList[4];
                        break;
                    case eCustomerState.Happy:
                        Deco.SetActive(true);
                        MyImage.sprite = TalkImageList[2];
                        Customer_Talk_Text.text = TextList[5];
                        break;
                }
                break;

            case 2:
                switch (DataMng.Instance.CustomerState[2])
                {
                    case eCustomerState.Sad:
                        MyImage.sprite = TalkImageList[0];
                        Customer_Talk_Text.text = TextList[6];
                        break;
                    case eCustomerState.Nomal:
                        MyImage.sprite = TalkImageList[1];
                        Customer_Talk_Text.text = TextList[7];
                        break;
                    case eCustomerState.Happy:
                        Deco.SetActive(true);
                        MyImage.sprite = TalkImageList[2];
                        Customer_Talk_Text.text = TextList[8];
                        break;
                }
                break;

            case 3:
                switch (DataMng.Instance.CustomerState[3])
                {
                    case eCustomerState.Sad:
                        MyImage.sprite = TalkImageList[0];
                        Customer_Talk_Text.text = TextList[9];
                        break;
                    case eCustomerState.Nomal:
                        MyImage.sprite = TalkImageList[1];
                        Customer_Talk_Text.text = TextList[10];
                        break;
                    case eCustomerState.Happy:
                        Deco.SetActive(true);
                        MyImage.sprite = TalkImageList[2];
                        Customer_Talk_Text.text = TextList[11];
                        break;
                }
                break;

            case 4:
                switch (DataMng.Instance.CustomerState[4])
                {
                    case eCustomerState.Sad:
                        MyImage.sprite = TalkImageList[0];
                        Customer_Talk_Text.text = TextList[12];
                        break;
                    case eCustomerState.Nomal:
                        MyImage.sprite = TalkImageList[1];
                        Customer_Talk_Text.text = TextList[13];
                        break;
                    case eCustomerState.Happy:
                        Deco.SetActive(true);
                        MyImage.sprite = TalkImageList[2];
                        Customer_Talk_Text.text = TextList[14];
                        break;
                }
                break;



        }
        // The bubble stays up for four seconds. Deco is reset before the object deactivates, so
        // the next enable starts with Deco hidden unless the mood is Happy again.
        yield return DelayTime;
        Deco.SetActive(false);
        gameObject.SetActive(false);
    }




}
