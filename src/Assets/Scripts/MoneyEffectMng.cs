/*
 * Plays short DOTween effects, reusing one scene object for each: two pop-in scale effects, and a
 * rising gold or diamond icon that also passes the amount to EventMng. Each object is moved,
 * shown, and hidden again when its tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class MoneyEffectMng : MonoBehaviour
{
    public GameObject DiaPick;      // 다이아 획득 연출
    public GameObject FoodMix;      // 음식 합성 연출
    public GameObject GoldIcon;     // 들어오는 골드
    public GameObject DiaIcon;      // 들어오는 다이아

    public void Effect_DiaPick(Vector3 Pos)
    {
        Effect(DiaPick, Pos);
    }

    public void Effect_FoodMix(Vector3 Pos)
    {
        Effect(FoodMix, Pos);
    }

    // Kind 1 : 골드, 2 : 다이아
    public void PoP(int Kind, Vector3 Pos, int Value)
    {
        // Any Kind other than 1 counts as diamonds, both for the icon and for the EventMng call
        // below.
        GameObject Icon = Kind == 1 ? GoldIcon : DiaIcon;

        Icon.transform.position = Pos;
        Icon.SetActive(true);
        Icon.transform.DOMoveY(Pos.y + 0.5f, 0.5f).OnComplete(() =>
        {
            Icon.SetActive(false);
        });

        if (Kind == 1)
            EventMng.Instance.MoneyChange(Value);
        else
            EventMng.Instance.DiaChange(Value);
    }

    private void Effect(GameObject EffectObj, Vector3 Pos)
    {
        EffectObj.transform.position = Pos;
        // Starting from zero makes DOScale(1) grow the effect in over 0.3 seconds.
        EffectObj.transform.localScale = Vector3.zero;
        EffectObj.SetActive(true);
        EffectObj.transform.DOScale(1f, 0.3f).OnComplete(() =>
        {
            EffectObj.SetActive(false);
        });
    }
}
