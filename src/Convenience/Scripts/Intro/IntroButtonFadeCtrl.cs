/*
 * Pulses the attached Image's alpha up to 1 and back to 0, half a second each way. Each completed
 * fade-out starts the cycle again while the object is active.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class IntroButtonFadeCtrl : MonoBehaviour {

    private Image ButtonImage;
    private void Awake()
    {
        ButtonImage = GetComponent<Image>();
    }

    private void OnEnable()
    {
        Fade();
    }

    private void Fade()
    {
        if (!gameObject.activeSelf)
            return;

        ButtonImage.DOFade(1, 0.5f).OnComplete(() =>
            {
                ButtonImage.DOFade(0, .5f).OnComplete(() =>
                {
                    Fade();
                });
            })
        ;
    }

}
