/*
 * Slides a guide character in from the left and then shows one of three lines of text chosen by
 * the caller. JamesonActive starts the slide, and the IsJameson flag on the linked
 * TutorialButtonCtrl is false until the text is visible. After that, a loop alternates the touch
 * prompt sprite every 0.25 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialJamson2Ctrl : MonoBehaviour
{
    public Text JamesonText;
    public TutorialButtonCtrl JamesonCtrl;

    Vector3 FristPos;
    List<string> TextList;
    public Image TouchImage;
    public Sprite Touch01;
    public Sprite Touch02;
    WaitForSeconds AnimationTime;

    void Awake()
    {
        FristPos = this.transform.position;
        AnimationTime = new WaitForSeconds(0.25f);        
        
        // Holds TextData entries 121 to 123, so JamesonActive accepts only 0, 1 or 2 as an index
        // into this list.
        TextList = new List<string>();
        JamesonText.font = DataMng.Instance.MyFont;
        TextList.Add(DataMng.Instance.TextData[121]);
        TextList.Add(DataMng.Instance.TextData[122]);
        TextList.Add(DataMng.Instance.TextData[123]);
    }

    public void JamesonActive(int number)
    {
        StartCoroutine(JamesonActive_Start(number));
    }
    IEnumerator JamesonActive_Start(int number)
    {
        JamesonCtrl.IsJameson = false;
        transform.position = FristPos;
        JamesonText.transform.parent.gameObject.SetActive(false);

        yield return null;
        RectTransform JamesonRect = GetComponent<RectTransform>();
        float EndTime = 1.0f;

        float ScreenWidth = Screen.width;
        // Starts fully off the left side: half the screen plus half the character's width left of
        // the anchor. The slide covers 57% of the screen width in 30 equal steps; for a 1080-wide
        // screen that is 615.6 in total and 20.52 per step.
        float JamesonStartPos = -((ScreenWidth / 2.0f) + (JamesonRect.rect.width / 2.0f));
        float EndPos = (ScreenWidth / 100.0f) * 57.0f;

        JamesonRect.anchoredPosition = new Vector3(JamesonStartPos, JamesonRect.anchoredPosition.y , 0);
        Vector3 JamesonPos = JamesonRect.anchoredPosition;

        double MoveValue = (EndPos / EndTime) / 30.0f;
        Vector3 MoveNum = new Vector3((float)MoveValue, 0.0f, 0.0f);
        int Number = 0;

        while (true)
        {
            JamesonPos += MoveNum;
            JamesonRect.anchoredPosition = JamesonPos;
            Number += 1;

            // The move runs before the count check, so exactly 30 steps are applied. Each step
            // takes one frame, so the duration depends on frame rate (about 1 s at 30 fps).
            if (Number >= 30)
            {
                break;
            }

            yield return null;
        }

        yield return null;
        JamesonText.text = TextList[number];
        JamesonText.transform.parent.gameObject.SetActive(true);
        JamesonCtrl.IsJameson = true;

        StartCoroutine(TouchAnimation());
    }
    /// <summary>
    /// Runs until this object is disabled or destroyed, flipping the touch sprite on the cached
    /// 0.25 s wait.
    /// </summary>
    IEnumerator TouchAnimation()
    {
        while (true)
        {
            TouchImage.sprite = Touch01;
            yield return AnimationTime;

            TouchImage.sprite = Touch02;
            yield return AnimationTime;
        }
    }
}
