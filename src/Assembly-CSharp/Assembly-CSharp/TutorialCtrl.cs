/*
 * Runs a five-step, one-time tutorial, and skips it entirely once DataMng's TutorialProgress is at
 * least 1. A shared counter, CurrentTutorialNumber, picks which step the character button opens
 * and is incremented right after, so by the time a step's clear callback runs, the counter already
 * equals that step's case in JamesonDelay. Steps 2 to 4 hide this object's parent in favour of a
 * panel. TutorialFoodCtrl, TutorialMagnetCtrl and TutorialCustomerCtrl report completion through
 * the TutorialNNClear methods, which wait, restore this parent and bring the character back. The
 * last step fades the screen, shows CharaterChoise and destroys the tutorial objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialCtrl : MonoBehaviour
{
    public GameObject CharaterChoise;

    public GameObject Tutorial_Jamson;
    public GameObject Tutorial_Basic;
    public GameObject Tutorial_Basci_Mixer;

    public GameObject Tutorial_01;
    public GameObject Tutorial_01_Mask;
    public GameObject Tutorial_01_Food;

    public GameObject Tutorial_02;

    public GameObject Tutorial_03;

    public GameObject Tutorial_04;
    
    public GameObject FiverGuide;

    /// <summary>
    /// Gate for the character button: while it is false, Tutorial_Jamson_Button_Down does nothing.
    /// TutorialJamsonCtrl clears it during the character's slide-in and sets it once the text is
    /// shown.
    /// </summary>
    public bool IsJameson;
    AudioSource mMyAudio;
    /// <summary>
    /// Index into MixerSound for the next mixer press. It is reset to 0 when the food pops, so
    /// MixerSound needs one clip per fill step (four when fillAmount starts at 0).
    /// </summary>
    int SoundIndex;
    bool IsShake;
    bool IsTuto01Pop;

    public AudioClip[] MixerSound;
    public AudioClip FoodPopSound;
    public AudioClip ButtonDownSound;

    public Image Flavor;
    /// <summary>
    /// Step the next character-button press opens: 0 to 4 map to Tutorial01 to Tutorial05. Values
    /// past 4 match no case and only keep counting.
    /// </summary>
    int CurrentTutorialNumber;

    // Start is called before the first frame update
    void Start()
    {
        // A finished tutorial goes straight to character choice and removes both this object and
        // the parent of Tutorial_02.
        if(DataMng.Instance.TutorialProgress >= 1)
        {
            CharaterChoise.SetActive(true);
            gameObject.SetActive(false);
            Destroy(Tutorial_02.transform.parent.gameObject);
            Destroy(transform.gameObject);
        }
        else
        {
            CurrentTutorialNumber = 0;
            mMyAudio = GetComponent<AudioSource>();
            SoundIndex = 0;
            IsShake = false;
            IsTuto01Pop = false;
        }
        
    }
    public void Tutorial_Jamson_Button_Down()
    {
        if (IsJameson)
        {
            Tutorial_Jamson.SetActive(false);

            // Example: the first press runs Tutorial01 with the counter at 0, then the counter
            // becomes 1, which is the case JamesonDelay later receives when the mixer step is
            // cleared.
            switch (CurrentTutorialNumber)
            {
                case 0:
                    Tutorial01();
                    mMyAudio.PlayOneShot(ButtonDownSound);
                    break;

                case 1:
                    Tutorial02();
                    mMyAudio.PlayOneShot(ButtonDownSound);
                    break;

                case 2:
                    Tutorial03();
                    mMyAudio.PlayOneShot(ButtonDownSound);
                    break;

                case 3:
                    Tutorial04();
                    mMyAudio.PlayOneShot(ButtonDownSound);
                    break;

                case 4:
                    Tutorial05();
                    mMyAudio.PlayOneShot(ButtonDownSound);
                    break;

            }
            // Incremented after the step starts, so each clear callback passes JamesonDelay the
            // number in the step's method name (Tutorial02 is started at 1 and cleared with 2).
            CurrentTutorialNumber += 1;
        }
    }
    public void Tutorial01()
    {
        Tutorial_Basci_Mixer.SetActive(false);
        Tutorial_Basic.SetActive(true);
        Tutorial_01.SetActive(true);
    }
    public void Tutorial02()
    {
        // Steps 2 to 4 show the step panel and its parent and hide this object's parent. The
        // matching ClearStart method reverses this.
        Tutorial_02.transform.parent.gameObject.SetActive(true);
        Tutorial_02.SetActive(true);

        transform.parent.gameObject.SetActive(false);
    }
    public void Tutorial03()
    {
        Tutorial_03.transform.parent.gameObject.SetActive(true);
        Tutorial_03.SetActive(true);

        transform.parent.gameObject.SetActive(false);
    }
    public void Tutorial04()
    {
        Tutorial_04.transform.parent.gameObject.SetActive(true);
        Tutorial_04.SetActive(true);

        transform.parent.gameObject.SetActive(false);
    }
    public void Tutorial05()
    {
        // Fades the DataMng fade image to opaque over 1 s and swaps to CharaterChoise while the
        // screen is covered, then fades it back out over 1 s. The fade-out tween is on that image,
        // not on the objects destroyed here.
        DataMng.Instance.FadeImg.SetActive(true);
        DataMng.Instance.FadeImg.GetComponent<Image>().DOFade(1, 1.0f)
            .OnComplete(() =>
            {
                gameObject.SetActive(false);
                CharaterChoise.SetActive(true);
                DataMng.Instance.FadeImg.GetComponent<Image>().DOFade(0, 1.0f);
                Destroy(Tutorial_02.transform.parent.gameObject);
                Destroy(gameObject);
            });
    }
    public void Tutorial01_ButtonDown()
    {
        // Once the food has popped, further presses are ignored, so the pop and JamesonDelay run
        // only once.
        if (IsTuto01Pop) {
            return;
        }

        Shacking(0.1f);
        // Each press below full adds 0.25 and plays the next mixer clip. Starting from 0, presses
        // one to four reach 0.25, 0.5, 0.75 and 1.0 using clips 0 to 3, and the fifth press takes
        // the else branch.
        if (Flavor.fillAmount < 1.0f)
        {
            mMyAudio.PlayOneShot(MixerSound[SoundIndex]);
            Flavor.fillAmount += 0.25f;
            SoundIndex += 1;

            Tutorial_01_Mask.SetActive(false);
        }
        else
        {
            mMyAudio.PlayOneShot(FoodPopSound);

            Tutorial_01_Mask.SetActive(false);
            Tutorial_01_Food.SetActive(true);
            // The food jumps to 150 units up and 50 right of its position, with jump power 200, in
            // 0.5 s. Only after it lands does JamesonDelay start, with CurrentTutorialNumber
            // already 1.
            Tutorial_01_Food.transform.DOJump(Tutorial_01_Food.transform.position + (Vector3.up * 150.0f) + (Vector3.right * 50.0f), 200.0f, 1, 0.5f).OnComplete(() =>
            {
                StartCoroutine(JamesonDelay(CurrentTutorialNumber));
            });
            Flavor.fillAmount = 0.0f; SoundIndex = 0;

            IsTuto01Pop = true;
        }
        
    }
    public void Tutorial02Clear()
    {
        // Invoke finds the method by its string name, so renaming Tutorial02ClearStart breaks this
        // call without a compile error.
        Invoke("Tutorial02ClearStart", 1.5f);
    }
    void Tutorial02ClearStart()
    {
        // Restores this object's parent, which Tutorial02 hid, and hides the step panel.
        // JamesonDelay then hides the panel's parent and brings the character back.
        transform.parent.gameObject.SetActive(true);
        Tutorial_02.SetActive(false);

        StartCoroutine(JamesonDelay(CurrentTutorialNumber));
    }
    public void Tutorial03Clear()
    {
        Invoke("Tutorial03ClearStart", 0.5f);
    }
    void Tutorial03ClearStart()
    {
        transform.parent.gameObject.SetActive(true);
        Tutorial_03.SetActive(false);

        StartCoroutine(JamesonDelay(CurrentTutorialNumber));
    }
    public void Tutorial04Clear()
    {
        Invoke("Tutorial04ClearStart", 1.5f);
    }
    void Tutorial04ClearStart()
    {
        transform.parent.gameObject.SetActive(true);
        Tutorial_04.SetActive(false);

        StartCoroutine(JamesonDelay(CurrentTutorialNumber));
    }
    IEnumerator JamesonDelay(int TutorialNumber)
    {
        // Case 1 waits a further 1 s after the food lands before closing the mixer step. Cases 2
        // to 4 run at once because their Clear methods already delayed through Invoke. Any other
        // value does nothing.
        switch (TutorialNumber)
        {
            case 1:
                yield return new WaitForSeconds(1.0f);
                Tutorial_01.SetActive(false);
                Tutorial_Basci_Mixer.SetActive(true);
                Tutorial_Jamson.SetActive(true);
                break;

            case 2:
                Tutorial_02.transform.parent.gameObject.SetActive(false);
                Tutorial_Jamson.SetActive(true);
                break;

            case 3:
                Tutorial_03.transform.parent.gameObject.SetActive(false);
                Tutorial_Jamson.SetActive(true);
                break;

            case 4:
                Tutorial_04.transform.parent.gameObject.SetActive(false);
                Tutorial_Jamson.SetActive(true);
                // FiverGuide is shown only after the last panel step, together with the character
                // whose next press runs Tutorial05.
                FiverGuide.SetActive(true);
                break;

        }
    }
    public void Shacking(float ShakingTime)
    {
        IsShake = true;
        // Shakes the parent of the Flavor image for ShakingTime seconds with strength 10 and
        // vibrato 30. IsShake stays true until the tween completes.
        Flavor.transform.parent.transform.DOShakePosition(ShakingTime, 10.0f, 30, 90, false, false).OnComplete(() => {
            IsShake = false;
        });
    }
}
