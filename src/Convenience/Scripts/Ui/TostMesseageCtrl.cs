using UnityEngine;

// 토스트 메시지는 잠깐 보였다가 사라지고, 다음 메시지를 받을 수 있게 한다
public class TostMesseageCtrl : MonoBehaviour {

    private void OnEnable()
    {
        Invoke("TostEnd", 1.5f);
    }

    void TostEnd()
    {
        gameObject.SetActive(false);
        EventMng.Instance.IsText = false;
    }
}
