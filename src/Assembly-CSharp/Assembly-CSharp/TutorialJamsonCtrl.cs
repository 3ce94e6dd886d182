/*
 * Performs the same slide-in as TutorialJamson2Ctrl, but starts it from OnEnable and steps through
 * five lines of text by itself. Each enable resets the character to its first position and slides
 * it across 57% of the screen width over 30 frames while TutorialCtrl.IsJameson is held false. It
 * then shows the next line, sets IsJameson so the next button press is accepted, and starts the
 * touch prompt loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialJamsonCtrl : MonoBehaviour
{
    public Text JamesonText;
    public TutorialCtrl JamesonCtrl;

    /// <summary>
    /// Index of the next line. It advances by one per completed slide and covers TextData 107 to
    /// 111, so at most five enables have a line to show.
    /// </summary>
    int CurrentText;
    Vector3 FristPos;
    List<string> TextList;
    public Image TouchImage;
    public Sprite Touch01;
    public Sprite Touch02;
    WaitForSeconds AnimationTime;
    public Text ExtraText;

    void Awake()
    {
        CurrentText = 0;
        // Captured once in Awake. Each slide resets to it before the x position is overwritten, so
        // the y position stays as first placed.
        FristPos = this.transform.position;
        AnimationTime = new WaitForSeconds(0.25f);        
        
        TextList = new List<string>();
        JamesonText.font = DataMng.Instance.MyFont;
        TextList.Add(DataMng.Instance.TextData[107]);
        TextList.Add(DataMng.Instance.TextData[108]);
        TextList.Add(DataMng.Instance.TextData[109]);
        TextList.Add(DataMng.Instance.TextData[110]);
        TextList.Add(DataMng.Instance.TextData[111]);

        
    }
    private void OnEnable()
    {
        // Deactivating the object stops its coroutines, so the touch loop from the previous slide
        // does not pile up across enables.
        StartCoroutine(JamesonActive_Start());
    }
    IEnumerator JamesonActive_Start()
    {
        JamesonCtrl.IsJameson = false;
        transform.position = FristPos;
        JamesonText.transform.parent.gameObject.SetActive(false);

        yield return null;
        RectTransform JamesonRect = GetComponent<RectTransform>();
        float EndTime = 1.0f;

        float ScreenWidth = Screen.width;
        float JamesonStartPos = -((ScreenWidth / 2.0f) + (JamesonRect.rect.width / 2.0f));
        float EndPos = (ScreenWidth / 100.0f) * 57.0f;

        JamesonRect.anchoredPosition = new Vector3(JamesonStartPos, JamesonRect.anchoredPosition.y , 0);
        Vector3 JamesonPos = JamesonRect.anchoredPosition;

        // Per-frame step is EndPos / EndTime / 30. With a 720-wide screen, EndPos is 410.4 and
        // each of the 30 steps moves 13.68.
        double MoveValue = (EndPos / EndTime) / 30.0f;
        Vector3 MoveNum = new Vector3((float)MoveValue, 0.0f, 0.0f);
        int Number = 0;

        while (true)
        {
            JamesonPos += MoveNum;
            JamesonRect.anchoredPosition = JamesonPos;
            Number += 1;

            if (Number >= 30)
            {
                break;
            }

            yield return null;
        }

        yield return null;
        JamesonText.text = TextList[CurrentText];
        JamesonText.transform.parent.gameObject.SetActive(true);
        JamesonCtrl.IsJameson = true;
        // Advanced only after the text is shown, so a slide cut short by deactivation repeats the
        // same line next time.
        CurrentText += 1;

        StartCoroutine(TouchAnimation());
    }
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
