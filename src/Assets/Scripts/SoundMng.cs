/*
 * Finds and caches the one SoundMng on first use and plays sounds through three AudioSources: home
 * music, a shared effect source and a magnet loop. Effects use PlayOneShot, so several can overlap
 * on the single Effect source without cutting each other off. Home music starts in Start.
 */
using UnityEngine;

public class SoundMng : MonoBehaviour
{
    private static SoundMng _instance;

    public static SoundMng Instance
    {
        get
        {
            // Unity's bool test is also false for a destroyed object, so a new search runs once
            // the old one is gone.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(SoundMng)) as SoundMng;
            }

            return _instance;
        }
    }

    public AudioSource HomeBgm;     // 홈 배경음
    public AudioSource Effect;      // 효과음
    public AudioSource Magnet;      // 자석 루프

    public AudioClip Gift, UI_PopUp, UI_Empty, UI_Buy, UI_Upgrade_Food, UI_Upgrade_Truck, Food_Mix;
    public AudioClip Mini_Stack, Mini_Swing, Mini_Win, Mini_Lose;

    void Start()
    {
        Play_HomeBgm();
    }

    public void Play_Gift() { Effect.PlayOneShot(Gift); }
    public void Play_UI_PopUp() { Effect.PlayOneShot(UI_PopUp); }
    public void Play_UI_Empty() { Effect.PlayOneShot(UI_Empty); }
    public void Play_UI_Buy() { Effect.PlayOneShot(UI_Buy); }
    public void Play_UI_Upgrade_Food() { Effect.PlayOneShot(UI_Upgrade_Food); }
    public void Play_UI_Upgrade_Truck() { Effect.PlayOneShot(UI_Upgrade_Truck); }
    public void Play_Food_Mix() { Effect.PlayOneShot(Food_Mix); }
    public void Play_Mini_Stack() { Effect.PlayOneShot(Mini_Stack); }
    public void Play_Mini_Swing() { Effect.PlayOneShot(Mini_Swing); }
    public void Play_Mini_Win() { Effect.PlayOneShot(Mini_Win); }
    public void Play_Mini_Lose() { Effect.PlayOneShot(Mini_Lose); }

    //===========================================//

    public void Play_HomeBgm()
    {
        // The isPlaying check keeps repeated calls from restarting music that is already playing.
        if (!HomeBgm.isPlaying)
            HomeBgm.Play();
    }

    public void Pause_HomeBgm()
    {
        HomeBgm.Pause();
    }

    public void Play_Magnet()
    {
        Magnet.Play();
    }

    public void stop_Magnet()
    {
        Magnet.Stop();
    }
}
