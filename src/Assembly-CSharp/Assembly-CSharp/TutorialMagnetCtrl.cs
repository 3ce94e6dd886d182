/*
 * Plays the third step's magnet mix. One press, guarded by IsMagnet, hides the mask, swaps the
 * image food for the sprite food, shows the magnet effect and starts two independent tween chains.
 * One chain pulses the button three times. The other pulls pairs of foods into the magnet and pops
 * out merged ones in stages, and its final landing calls TutorialCtrl.Tutorial03Clear.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialMagnetCtrl : MonoBehaviour
{
    public Image MagnetButtonImage;
    public GameObject MagnetEffect;
    public TutorialCtrl _TutorialCtrl;
    public GameObject _Mask;

    public GameObject SpriteFood;
    public GameObject ImageFood;

    /// <summary>
    /// Button scale captured in Start and used as the rest size for every pulse.
    /// </summary>
    Vector3 FristScale;

    public GameObject Food01_1;
    public GameObject Food01_2;
    public GameObject Food01_3;
    public GameObject Food01_4;
    public GameObject Food02_1;
    public GameObject Food02_2;
    public GameObject Food03;

    public GameObject FoodMixPos01;
    public GameObject FoodMixPos02;
    public GameObject FoodMixPos03;

    public Sprite OnImage;

    /// <summary>
    /// Set after the first press, so the animations and the clear call start once.
    /// </summary>
    bool IsMagnet;

    // Start is called before the first frame update
    void Start()
    {
        FristScale = MagnetButtonImage.transform.localScale;
        IsMagnet = false;
    }
    public void ButtonDown()
    {
        if (IsMagnet) {
            return;
        }
        
        HandleAnimation();
        _Mask.SetActive(false);
        ImageFood.SetActive(false);
        SpriteFood.SetActive(true);
        MagnetEffect.SetActive(true);
        FoodMix();
        IsMagnet = true;
    }
    void HandleAnimation()
    {
        MagnetButtonImage.sprite = OnImage;
        // Three pulses, each shrinking x and y by 0.2 over 0.5 s and restoring them over 0.5 s, 3
        // s in all. With a rest scale of (1,1) the button goes to (0.8,0.8). z is set to 1 rather
        // than kept.
        MagnetButtonImage.transform.DOScale(new Vector3(FristScale.x - 0.2f, FristScale.y - 0.2f, 1.0f), 0.5f)
            .OnComplete(() =>
            {
                MagnetButtonImage.transform.DOScale(new Vector3(FristScale.x, FristScale.y, 1.0f), 0.5f)
                .OnComplete(() =>
                {
                    MagnetButtonImage.transform.DOScale(new Vector3(FristScale.x - 0.2f, FristScale.y - 0.2f, 1.0f), 0.5f)
                    .OnComplete(() =>
                    {
                        MagnetButtonImage.transform.DOScale(new Vector3(FristScale.x, FristScale.y, 1.0f), 0.5f)
                        .OnComplete(() =>
                        {
                            MagnetButtonImage.transform.DOScale(new Vector3(FristScale.x - 0.2f, FristScale.y - 0.2f, 1.0f), 0.5f)
                        .OnComplete(() =>
                        {
                            MagnetButtonImage.transform.DOScale(new Vector3(FristScale.x, FristScale.y, 1.0f), 0.5f)
                        .OnComplete(() =>
                        {
                            
                        });
                        });
                        });
                    });
                });
            });
    }
    void FoodMix()
    {
        // Each target is the magnet's position at the moment the tween is created, because the
        // Vector3 is passed by value.
        Food01_1.transform.DOMove(MagnetEffect.transform.position, 0.5f);
        // Only the second food's completion is hooked. Both tweens share the 0.5 s duration, so
        // both foods have arrived when it fires.
        Food01_2.transform.DOMove(MagnetEffect.transform.position, 0.5f).OnComplete(() =>
        {
            Food01_1.SetActive(false);
            Food01_2.SetActive(false);
            Food02_1.SetActive(true);
            Food02_1.transform.DOJump(FoodMixPos01.transform.position, 5.0f, 1, 1.0f);

            // Timeline from the press: the first pair reaches the magnet at 0.5 s. Food02_1 jumps
            // until 1.5 s while the second pair arrives at 1.0 s. Food02_2 lands at 2.0 s, both
            // merged foods reach the magnet at 2.5 s, and Food03 lands at 3.5 s. Tutorial03Clear
            // then adds its own 0.5 s delay.
            Food01_3.transform.DOMove(MagnetEffect.transform.position, 0.5f);
            Food01_4.transform.DOMove(MagnetEffect.transform.position, 0.5f).OnComplete(() =>
            {
                Food01_3.SetActive(false);
                Food01_4.SetActive(false);
                Food02_2.SetActive(true);
                Food02_2.transform.DOJump(FoodMixPos02.transform.position, 5.0f, 1, 1.0f).OnComplete(() =>
                {
                    Food02_1.transform.DOMove(MagnetEffect.transform.position, 0.5f);
                    Food02_2.transform.DOMove(MagnetEffect.transform.position, 0.5f).OnComplete(() =>
                    {
                        Food02_1.SetActive(false);
                        Food02_2.SetActive(false);
                        Food03.SetActive(true);
                        // Jump power 5 with one bounce over 1 s. The step is reported cleared only
                        // when this jump completes.
                        Food03.transform.DOJump(FoodMixPos03.transform.position, 5.0f, 1, 1.0f).OnComplete(() =>
                        {
                            _TutorialCtrl.Tutorial03Clear();
                        });
                    });
                });
            });
        });
    }    
}
