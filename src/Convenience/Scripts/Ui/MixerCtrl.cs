/*
 * A mixer works per map. A tap on a mixer not yet owned only marks it owned, refreshes it through
 * ChangeMixer, plays the buy sound and saves. Once it is owned, each tap shakes the cup unless the
 * food limit blocks the tap. A cup that is not full gains a quarter and plays the next clip, and a
 * full cup pops a food and resets.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// 믹서기 : 터치할 때마다 1/4씩 차고, 가득 찬 믹서기를 터치하면 음식이 나온다
public class MixerCtrl : MonoBehaviour {

    public Image Flavor;

    public AudioClip[] MixerSound;
    AudioSource mMyAudio;
    int SoundIndex;

    void Start ()
    {
        mMyAudio = GetComponent<AudioSource>();
        SoundIndex = 0;

        EventMng.Instance.ChangeMixer(DataMng.Instance.CurrentMap);
    }

    public void Mixer_Click_Down()
    {
        int Index = DataMng.Instance.CurrentMapConverter();

        // 아직 없는 믹서기는 터치하면 얻는다
        if (!DataMng.Instance.BlenderHave[Index])
        {
            DataMng.Instance.BlenderHave[Index] = true;
            EventMng.Instance.ChangeMixer(DataMng.Instance.CurrentMap);
            SoundMng.Instance.Play_UI_Buy();
            SaveLoadMng.Instance.Save();
            return;
        }

        if (EventMng.Instance.FoodSizeOver())
        {
            EventMng.Instance.TostMesseage_FoodOverSize();
            return;
        }

        Shacking(0.1f);
        // From empty, taps one to four play clips 0 to 3 and reach 1.0, and the fifth tap pops the
        // food.
        if (Flavor.fillAmount < 1.0f)
        {
            mMyAudio.PlayOneShot(MixerSound[SoundIndex]);
            Flavor.fillAmount += 0.25f;
            SoundIndex += 1;
        }
        else
        {
            FoodMng.Instance.pop();
            FromInit();
        }
    }

    public void FromInit()
    {
        Flavor.fillAmount = 0.0f;
        SoundIndex = 0;
    }

    public void Shacking(float ShakingTime)
    {
        Flavor.transform.parent.transform.DOShakePosition(ShakingTime, 10.0f, 30, 90, false, false);
    }
}
