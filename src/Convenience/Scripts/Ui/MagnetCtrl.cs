/*
 * Runs the magnet power-up button. One use lasts 10 seconds, pulsing the front image and showing
 * MagnetCenter. A cooldown of DataMng.MagnetCoolTime seconds follows, counting down on CoolText.
 * Remaining time and the IsMagnet and IsMagnetOn flags are copied into DataMng every frame, so
 * Start can resume either phase from the saved values. MagnetRewald cancels whichever phase is
 * running and starts a fresh 10-second use. CoMagnet and CoMagnetCool keep the started enumerators
 * so those exact instances can be stopped.
 */
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MagnetCtrl : MonoBehaviour {
    public Image MagnetFront;
    public Text CoolText;
    public Sprite MagnetOnImage;
    public Sprite MagnetOffImage;

    public GameObject MagnetCenter;

    private float mMagnetTime;
    private float mCoolTime;

    private IEnumerator CoMagnet;
    private IEnumerator CoMagnetCool;
    /// <summary>
    /// These are local records of whether this component's own coroutines are running. MagnetRewald
    /// checks these instead of DataMng's flags.
    /// </summary>
    private bool IsMagnet;
    private bool IsMagnetCool;

    void Start () {
        CoolText.enabled = false;

        // A magnet that was left active resumes with its saved remaining time rather than a full
        // 10 seconds, and a full cooldown starts when it ends.
        if (DataMng.Instance.IsMagnet)
        {
            CoMagnet = isMagnet(DataMng.Instance.MagnetTimeRemaining);
            StartCoroutine(CoMagnet);
        }

        if (DataMng.Instance.IsMagnetOn)
        {
            CoMagnetCool = CoolImage(DataMng.Instance.CoolTimeRemaining);
            StartCoroutine(CoMagnetCool);
        }
    }

    
    public void ButtonDown()
    {
        // DataMng.IsMagnetOn marks the cooldown, not the active magnet, so this check blocks both
        // phases as well as fever.
        if (DataMng.Instance.IsMagnetOn || DataMng.Instance.IsMagnet || DataMng.Instance.FiverOn)
        {
            return;
        }

        SoundMng.Instance.Play_Magnet();
        CoMagnet = isMagnet();
        StartCoroutine(CoMagnet);
        FoodMng.Instance.MagnetOn();

        FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.MAGNET_START);
    }
    

    private IEnumerator isMagnet()
    {
        IsMagnet = true;
        MagnetCenter.SetActive(true);
        MagnetFront.sprite = MagnetOnImage;
        DataMng.Instance.IsMagnet = true;
        // The duration is fixed at 10 seconds. The resume overload takes its duration from the
        // argument instead.
        mMagnetTime = 10;
        
        // The starting scale is the pulse's rest size. Each pulse shrinks x and y by 0.2 over 0.5
        // s and then grows back over 0.5 s.
        Vector3 FristScale = MagnetFront.transform.localScale;
        bool isTurn = true;
        
        while (true)
        {
            mMagnetTime -= Time.deltaTime;
            DataMng.Instance.MagnetTimeRemaining = mMagnetTime;

            // isTurn blocks a new pulse until both tweens have finished, so only one 1-second
            // pulse runs at a time, whatever the frame rate.
            if(isTurn)
            {
                isTurn = false;
                MagnetFront.transform.DOScale(new Vector3(FristScale.x - 0.2f,
                                                          FristScale.y - 0.2f, 1),
                                                          .5f).OnComplete(()=>
                                             {
                                                MagnetFront.transform.DOScale(new Vector3(FristScale.x,
                                                                                          FristScale.y,1)
                                                                                          , .5f).OnComplete(()=>
                                                 {
                                                     isTurn = true;
                                                 });
                                             });
            }

            // The cooldown runs to its first yield before this loop exits. As a result,
            // DataMng.IsMagnet turns false and IsMagnetOn turns true in the same frame.
            if (mMagnetTime <= 0)
            {
                DataMng.Instance.IsMagnet = false;
                CoMagnetCool = CoolImage();
                StartCoroutine(CoMagnetCool);
                break;
            }
            yield return null;
        }
        // This cleanup runs only when the magnet expires normally. A stopped coroutine leaves the
        // sprite, the sound and MagnetCenter unchanged.
        MagnetFront.sprite = MagnetOffImage;
        SoundMng.Instance.stop_Magnet();
        MagnetCenter.SetActive(false);
        IsMagnet = false;
        
    }

    /// <summary>
    /// This resume overload starts from ReStartTime and is otherwise the same. A value of zero or
    /// less ends the magnet and starts the cooldown on the very first frame.
    /// </summary>
    private IEnumerator isMagnet(float ReStartTime)
    {
        IsMagnet = true ;
        MagnetCenter.SetActive(true);
        MagnetFront.sprite = MagnetOnImage;
        DataMng.Instance.IsMagnet = true;
        mMagnetTime = ReStartTime;
        
        Vector3 FristScale = MagnetFront.transform.localScale;
        bool isTurn = true;

        while (true)
        {
            mMagnetTime -= Time.deltaTime;
            DataMng.Instance.MagnetTimeRemaining = mMagnetTime;

            if (isTurn)
            {
                isTurn = false;
                MagnetFront.transform.DOScale(new Vector3(FristScale.x - 0.2f,
                                                          FristScale.y - 0.2f, 1),
                                                          .5f).OnComplete(() =>
                                                          {
                                                              MagnetFront.transform.DOScale(new Vector3(FristScale.x,
                                                                                                        FristScale.y, 1)
                                                                                                        , .5f).OnComplete(() =>
                                                                                                        {
                                                                                                            isTurn = true;
                                                                                                        });
                                                          });
            }

            if (mMagnetTime <= 0)
            {
                DataMng.Instance.IsMagnet = false;
                CoMagnetCool = CoolImage();
                StartCoroutine(CoMagnetCool);
                break;
            }
            yield return null;
        }
        MagnetFront.sprite = MagnetOffImage;
        SoundMng.Instance.stop_Magnet();
        MagnetCenter.SetActive(false);
        IsMagnet = false;

    }
    private IEnumerator CoolImage()
    {
        IsMagnetCool = true;
        DataMng.Instance.IsMagnetOn = true;
        mCoolTime = DataMng.Instance.MagnetCoolTime;
        int TextTime = 0;

        CoolText.enabled = true;
        CoolText.color = new Color(1, 1, 1);
        while (true)
        {
            mCoolTime -= Time.deltaTime;
            // The displayed number is truncated, so 4.7 seconds left shows 4, and the final second
            // shows 0.
            TextTime = (int)mCoolTime;
            CoolText.text = TextTime.ToString();
            DataMng.Instance.CoolTimeRemaining = mCoolTime;

            // This check uses < 0, whereas the magnet uses <= 0. A cooldown landing exactly on 0
            // therefore runs one more frame.
            if (mCoolTime < 0)
            {
                DataMng.Instance.IsMagnetOn = false;
                CoolText.enabled = false;
                break;
            }
            yield return null;
        }
        IsMagnetCool = false;
    }

    /// <summary>
    /// Resumes a saved cooldown from ReStartTime and is otherwise identical to the full cooldown.
    /// </summary>
    private IEnumerator CoolImage(float ReStartTime)
    {
        IsMagnetCool = true;
        DataMng.Instance.IsMagnetOn = true;
        mCoolTime = ReStartTime;
        int TextTime = 0;

        CoolText.enabled = true;
        CoolText.color = new Color(1, 1, 1);
        while (true)
        {
            mCoolTime -= Time.deltaTime;
            TextTime = (int)mCoolTime;
            CoolText.text = TextTime.ToString();
            DataMng.Instance.CoolTimeRemaining = mCoolTime;

            if (mCoolTime < 0)
            {
                DataMng.Instance.IsMagnetOn = false;
                CoolText.enabled = false;
                break;
            }
            yield return null;
        }
        IsMagnetCool = false;
    }

    /// <summary>
    /// A stopped cooldown never reaches its own cleanup, so its flags and text are cleared here by
    /// hand. A stopped magnet is simply replaced by the new 10-second use below.
    /// </summary>
    public void MagnetRewald()
    {
        if (IsMagnet)
        {
            StopCoroutine(CoMagnet);
        }

        if (IsMagnetCool)
        {
            StopCoroutine(CoMagnetCool);
            DataMng.Instance.IsMagnetOn = false;
            CoolText.enabled = false;
            IsMagnetCool = false;
        }


        SoundMng.Instance.Play_Magnet();
        CoMagnet = isMagnet();
        StartCoroutine(CoMagnet);
        // Only a new use calls FoodMng.MagnetOn. A magnet resumed in Start does not call it.
        FoodMng.Instance.MagnetOn();
    }

}
