/*
 * A 0–100 slider fills toward a fever phase. When it is full, a timed phase hides the normal UI,
 * shows the fever effects and spawns food through FoodMng at a fixed interval. FiverValueUp raises
 * the bar and may start the phase; FiverStart starts it directly. The bar is mirrored into
 * DataMng.FiverBar, and DataMng.FiverOn marks the phase for other code such as FoodCtrl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FiverCtrl : MonoBehaviour
{
    public Slider SliderCtrl;

    public GameObject FIverBackground;
    public GameObject FIverFire;
    public GameObject FIverLight;
    public GameObject FIverBar;

    public GameObject Profill;
    public GameObject MoneyUi;

    void Start()
    {
        SliderCtrl.maxValue = 100;
        SliderCtrl.value = DataMng.Instance.FiverBar;
        FIverBackground.SetActive(false);
        FIverFire.SetActive(false);
        FIverLight.SetActive(false);
    }

    /// <summary>
    /// Returns true only on the call that starts a phase. The slider clamps to maxValue, so with
    /// FiverOnSize 30 a bar at 90 ends at 100 and triggers. While magnet or festival is active, a
    /// full bar stays at 100 and false is returned; a later call can start the phase once both
    /// flags are clear.
    /// </summary>
    public bool FiverValueUp()
    {
        if (DataMng.Instance.FiverOn)
        {
            return false;
        }
        else
        {
            if (SliderCtrl.value < SliderCtrl.maxValue)
            {
                SliderCtrl.value += DataMng.Instance.FiverOnSize;
                DataMng.Instance.FiverBar = SliderCtrl.value;
            }

            if (SliderCtrl.value >= SliderCtrl.maxValue && DataMng.Instance.IsMagnet == false && DataMng.Instance.IsFestival == false)
            {
                DataMng.Instance.FiverOn = true;
                StartCoroutine(PiverOn());
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public void FiverStart()
    {
        DataMng.Instance.FiverOn = true;
        StartCoroutine(PiverOn());
    }

    IEnumerator PiverOn()
    {
        if (DataMng.Instance.Achievement_FristFiver == false)
        {
            SocialMng.instance.PostAchievements("YOUR_ACHIEVEMENT_ID");
            DataMng.Instance.Achievement_FristFiver = true;
            PlayerPrefs.SetInt("FristFiver", 1);
        }



        Profill.SetActive(false);
        MoneyUi.SetActive(false);
        FIverBar.SetActive(false);
        DataMng.Instance.From.SetActive(false);
        DataMng.Instance.Menu.SetActive(false);

        FIverBackground.SetActive(true);
        FIverFire.SetActive(true);
        FIverLight.SetActive(true);

        SoundMng.Instance.Pause_HomeBgm();

        // TempTime measures the whole phase and CreatTime the spawn interval. With
        // FiverCreateSpeed 0.5 and FiverEndTime 5, roughly ten pop calls happen before the loop
        // breaks.
        float TempTime = 0;
        float CreatTime = 0;
        while (true)
        {
            TempTime += Time.deltaTime;
            CreatTime += Time.deltaTime;

            if (CreatTime >= DataMng.Instance.FiverCreateSpeed)
            {
                FoodMng.Instance.pop();
                CreatTime = 0;
            }
            if (TempTime >= DataMng.Instance.FiverEndTime)
            {
                break;
            }

            yield return null;
        }
        SoundMng.Instance.Play_HomeBgm();

        // The bar is reset only after the loop, and FiverOn stays set until then, so FiverValueUp
        // returns false for the whole phase.
        SliderCtrl.value = 0;
        DataMng.Instance.FiverBar = SliderCtrl.value;
        DataMng.Instance.FiverOn = false;

        FIverBackground.SetActive(false);
        FIverFire.SetActive(false);
        FIverLight.SetActive(false);

        Profill.SetActive(true);
        MoneyUi.SetActive(true);
        FIverBar.SetActive(true);
        DataMng.Instance.From.SetActive(true);
        DataMng.Instance.Menu.SetActive(true);
        FoodMng.Instance.MoveReStart();
    }
}
