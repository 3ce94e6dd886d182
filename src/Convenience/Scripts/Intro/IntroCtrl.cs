/*
 * Plays a four-step intro. Start fixes the window size and frame rate, fills seven caption objects
 * with text chosen by system language, then runs Intro_Start for step 1. Each step animates
 * images, reveals captions through Active_Delay and finally shows ButtonObj. A touch that begins
 * while ButtonObj is active hides it, advances mPhase and runs Intro_Start again, so the steps can
 * only play in order. Step 4 loads build scene 1 asynchronously and saves the "Intro" preference
 * as 1.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroCtrl : MonoBehaviour
{
    public Image Image01;
    public Image Image02;
    public Image Image03;

    public Image FadeImage;
    public Image WhiteImage;

    public GameObject ButtonObj;
    public GameObject Image01_Text_01;
    public GameObject Image01_Text_02;
    public GameObject Image01_Text_03;
    public GameObject Image01_Text_04;
    public GameObject Image01_Text_05;
    public GameObject Image01_Text_06;
    public GameObject Image01_Text_07;

    RectTransform RectTransform01;

    float CurrentTime;
    float EndTime;
    /// <summary>
    /// Total upward distance, in anchored-position units, that Image01 travels during step 1's
    /// EndTime seconds.
    /// </summary>
    int Image01_End_Distan;

    /// <summary>
    /// Current intro step, 1 to 4. Intro_Start branches on it, and checkInput is the only place
    /// that advances it.
    /// </summary>
    private int mPhase;
    private void Start()
    {
        Screen.SetResolution(720, 1280, false);
        Application.targetFrameRate = 60;

        mPhase = 1;
        FadeImage.gameObject.SetActive(true);
        RectTransform01 = Image01.GetComponent<RectTransform>();
        ButtonObj.SetActive(false);

        CurrentTime = 0.0f;
        EndTime = 8.0f;
        Image01_End_Distan = 72;

        // Only Korean gets its own captions, and every other system language falls to the English
        // set. Each caption object's first child holds its Text.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                Image01_Text_01.transform.GetChild(0).GetComponent<Text>().text = "누군가에게 떠밀리듯 시작된 쳇바퀴 같은 직장생활… ";
                Image01_Text_02.transform.GetChild(0).GetComponent<Text>().text = "이게 내가 정말 원하던 삶일까?";
                Image01_Text_03.transform.GetChild(0).GetComponent<Text>().text = "예전에 난 사람들을 행복하게 해주는 요리사가 되고 싶었지..";
                Image01_Text_04.transform.GetChild(0).GetComponent<Text>().text = "맞아, 그때 상으로 받은 귀여운 믹서기는 어떻게 되었더라?";
                Image01_Text_05.transform.GetChild(0).GetComponent<Text>().text = "어…어?!";
                Image01_Text_06.transform.GetChild(0).GetComponent<Text>().text = "이봐, 내가 널 도와주지! 날 믿어 보라고~ ";
                Image01_Text_07.transform.GetChild(0).GetComponent<Text>().text = "우리 함께 꿈을 이뤄보자!";
                break;
            default:
                Image01_Text_01.transform.GetChild(0).GetComponent<Text>().text = "The never-ending same office life I've been through…";
                Image01_Text_02.transform.GetChild(0).GetComponent<Text>().text = "is this the life that I've dreamed of?";
                Image01_Text_03.transform.GetChild(0).GetComponent<Text>().text = "Actually, I've always dreamed of becmonig a chef who wants to make people happy";
                Image01_Text_04.transform.GetChild(0).GetComponent<Text>().text = "Wait, where is the cute mixer that I got as a prize?";
                Image01_Text_05.transform.GetChild(0).GetComponent<Text>().text = "Hm… Huh…??";
                Image01_Text_06.transform.GetChild(0).GetComponent<Text>().text = "Hey, I can help you! Trust me~ ";
                Image01_Text_07.transform.GetChild(0).GetComponent<Text>().text = "We can achieve your dream together!";
                break;
        }
        StartCoroutine(Intro_Start());
    }

    private void Update()
    {
        // Every touch that began this frame calls checkInput. The first call hides ButtonObj, so
        // several touches in one frame still advance only one step.
        for(int i = 0; i < Input.touchCount; i++)
        {
            if ( Input.GetTouch(i).phase == TouchPhase.Began )
                checkInput();
        }
        
    }

    private void checkInput()
    {
        // 버튼이 켜져있을 때만 입력 처리 되도록 하자. 아니면 아직 화면 전환중인데도 버튼 누르면
        // 전환 효과가 씹히는 경우가 생김
        if(ButtonObj.activeSelf)
        {
            ButtonObj.SetActive(false);
            StopCoroutine(Intro_Start());
            mPhase += 1;
            StartCoroutine(Intro_Start());
        }
    }
    
    IEnumerator Intro_Start()
    {   
        if(mPhase == 1)
        {   
            FadeImage.DOFade(0, 1.5f).SetEase(Ease.Linear);
            StartCoroutine(Active_Delay(1f, Image01_Text_01));
            StartCoroutine(Active_Delay(4f, Image01_Text_02));
            // This is the movement per frame at 60 fps: 72 / 8 / 60 = 0.15 units.
            double MoveValue = Image01_End_Distan / EndTime / 60;
            Vector3 Image01_Pos = RectTransform01.anchoredPosition;
            Vector3 Image01_MoveValue = new Vector3(0, (float)MoveValue, 0);

            while (true)
            {
                CurrentTime += Time.deltaTime;
                // Scaling by deltaTime * 60 keeps the speed independent of frame rate. At 30 fps
                // each frame moves 0.3 units, which is still 9 units per second, or about 72 units
                // over the 8 seconds.
                Image01_Pos += Image01_MoveValue * (Time.deltaTime * 60);

                RectTransform01.anchoredPosition = Image01_Pos;
                // The break comes after the position update, so the last frame's movement is still
                // applied before the pan ends.
                if (CurrentTime >= EndTime)
                    break;

                yield return null;
            }
            // The button appears only after the pan finishes, so step 2 cannot start before about
            // 8 seconds have passed.
            ButtonObj.SetActive(true);
            yield return null;
        }

        else if(mPhase == 2)
        {
            Image01_Text_01.SetActive(false);
            Image01_Text_02.SetActive(false);
            Image01.DOFade(0, 1.5f).SetEase(Ease.Linear);
            Image02.DOFade(1, 1.5f).SetEase(Ease.Linear);
            Image02.transform.DOScale(1.1f, 7f).SetEase(Ease.Linear);
            // Image02's fade-in and its 7-second scale run as tweens while this waits. Captions 3
            // and 4 then appear 3 s and 6 s after the step starts, and the button appears at 7 s.
            yield return new WaitForSeconds(2f);
            StartCoroutine(Active_Delay(1f, Image01_Text_03));
            StartCoroutine(Active_Delay(4f, Image01_Text_04));
            yield return new WaitForSeconds(5f);
            ButtonObj.SetActive(true);
        }

        else if (mPhase == 3)
        {
            Image01_Text_03.SetActive(false);
            Image01_Text_04.SetActive(false);
            WhiteImage.gameObject.SetActive(true);
            // 조명 켜지기 연출
            WhiteImage.DOFade(0, 0.3f);
            yield return new WaitForSeconds(0.3f);
            WhiteImage.DOFade(1, 0.1f);
            yield return new WaitForSeconds(0.1f);
            WhiteImage.DOFade(0, 0.3f);
            yield return new WaitForSeconds(0.3f);
            WhiteImage.DOFade(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            Image01_Text_05.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            Image01_Text_05.SetActive(false);
            // Image02 is deactivated while WhiteImage covers the screen, and then Image03 fades
            // in. Captions 6 and 7 appear 2 s and 4 s after that fade starts, and the button
            // appears at 4 s.
            Image02.gameObject.SetActive(false);
            Image03.DOFade(1, 1f).SetEase(Ease.Linear);
            Image03.transform.DOScale(1f, 4f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(1f);
            StartCoroutine(Active_Delay(1f, Image01_Text_06));
            StartCoroutine(Active_Delay(3f, Image01_Text_07));
            yield return new WaitForSeconds(3f);
            ButtonObj.SetActive(true);
        }

        else if (mPhase == 4)
        {   
            // LoadSceneAsync returns without waiting, so the preference is written in the same
            // frame the load begins. ButtonObj is not shown again after this step.
            SceneManager.LoadSceneAsync(1);
            PlayerPrefs.SetInt("Intro", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Waits ActiveTime seconds and then activates obj. It runs as a separate coroutine so that
    /// several reveals can overlap with the caller's own waits.
    /// </summary>
    IEnumerator Active_Delay(float ActiveTime, GameObject obj)
    {
        yield return new WaitForSeconds(ActiveTime);
        obj.SetActive(true);
    }
}
