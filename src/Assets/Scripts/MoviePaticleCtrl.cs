using DG.Tweening;
using UnityEngine;

// 광고 상자: 나타날 때 튀어나오고, 시간이 지나 사라지면 다음을 위해 처음 크기로 돌린다
public class MoviePaticleCtrl : MonoBehaviour
{
    private Vector3 mFristScale;

    private void Awake()
    {
        mFristScale = transform.localScale;
    }

    private void OnEnable()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(mFristScale, 0.5f);
    }

    public void ActiveButton()
    {
        transform.localScale = mFristScale;
    }
}
