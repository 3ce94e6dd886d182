/*
 * Waits frame by frame until a finished ad sets DataMng.IsRewald, clears the flag, then pays the
 * magnet reward, else the box reward if mIsDia, else the dog reward.
 */
using System.Collections;
using UnityEngine;

// 광고를 다 보면 상자가 약속한 보상을 준다
public class MovieCtrl : MonoBehaviour
{
    private bool mIsDia;
    private bool mIsMagnet;

    public void SetIsDia(bool Value)
    {
        mIsDia = Value;
        // Setting dia always clears the magnet choice, so SetIsMagnet must come after it.
        mIsMagnet = false;
    }

    public void SetIsMagnet(bool Value)
    {
        mIsMagnet = Value;
    }

    public void MovieStart()
    {
        StartCoroutine(MovieEnd());
    }

    IEnumerator MovieEnd()
    {
        while (!DataMng.Instance.IsRewald)
        {
            yield return null;
        }

        DataMng.Instance.IsRewald = false;

        if (mIsMagnet)
            EventMng.Instance.MagnetRewald();
        else if (mIsDia)
            EventMng.Instance.BoxRewald();
        else
            EventMng.Instance.DogRewald();

        mIsMagnet = false;
    }
}
