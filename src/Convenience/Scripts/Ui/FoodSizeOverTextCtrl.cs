/*
 * Runs a paid festival offer. On enable, an NPC slides from world x 10 to x 0 at y -1.5, shown at
 * the matching screen positions, and then its speech bubble appears with the price for the current
 * map. Button_True charges that price and starts the festival, background and customers included,
 * when Money covers it. Otherwise it shows a failure toast and falls through to Button_False.
 * Button_False starts EventMng's cooldown, clears IsGranfaterOn and hides both the bubble and the
 * offer.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FoodSizeOverTextCtrl : MonoBehaviour {

    public GameObject Npc;
    public GameObject NpcTalk;
    public Text FestivalPriceText;
    private void OnEnable()
    {
        Npc.transform.position = Camera.main.WorldToScreenPoint(new Vector3(10,-1.5f,0));
         var NpcPos = Camera.main.WorldToScreenPoint(new Vector3(0,-1.5f,0));
        FestivalPriceText.font = DataMng.Instance.MyFont;
        FestivalPriceText.text = DataMng.Instance.TextData[86] + DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()].ToString()+DataMng.Instance.TextData[25];
        Npc.transform.DOMove(NpcPos, 2).OnComplete(() =>
        {
            NpcTalk.SetActive(true);
        });
    }

    public void Button_True()
    {
        if (DataMng.Instance.Money >= DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()])
        {
            DataMng.Instance.FestivalBackGround.SetActive(true);
            // The price is passed negated, so this change lowers Money by the festival price for
            // the current map.
            EventMng.Instance.MoneyChange(-DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()]);
            DataMng.Instance.IsFestival = true;
            DataMng.Instance.Customer.FestivalStart();
            EventMng.Instance.Festival.SetActive(false);
            NpcTalk.SetActive(false);
            gameObject.SetActive(false);
            FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.FESTIVAL_START);
        }
        else
        {
            EventMng.Instance.TostMesseage_BuyFailure();
            Button_False();
        }
    }

    public void Button_False()
    {
        EventMng.Instance.GranfartehrCoolTimeStart();
        EventMng.Instance.IsGranfaterOn = false;
        NpcTalk.SetActive(false);
        gameObject.SetActive(false);
    }
}
