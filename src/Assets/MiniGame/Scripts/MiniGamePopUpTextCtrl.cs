/*
 * Fills the end-of-round popup each time it is enabled: the score against Clear, the win or lose
 * text and icon from DataMng, and on a win the reward added to Dia.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGamePopUpTextCtrl : MonoBehaviour
{
    public Text ClearSize;
    public Text ClearTalk;
    public Text BttText;
    public Image IconImage;
    public Sprite WinImage;
    public Sprite LoseImage;
    public MiniGameMng MiniGameManager;
    private void OnEnable() {
        MiniGameManager.MovieBttInit();
        ClearSize.font = DataMng.Instance.MyFont;
        ClearTalk.font = DataMng.Instance.MyFont;
        BttText.font = DataMng.Instance.MyFont;
        ClearSize.text = MiniGameManager.mCreateSize.ToString() + " / " + MiniGameManager.Clear.ToString();
        if (MiniGameManager.mCreateSize >= MiniGameManager.Clear)
        {
            // ScreenShot_End re-enables the popup with IsFristScreenShot set, so the sound and the
            // Dia reward come only on the first showing; ReStart and MovieRewald clear the flag.
            if (MiniGameManager.IsFristScreenShot == false)
            {
                SoundMng.Instance.Play_Mini_Win();
                DataMng.Instance.Dia += MiniGameManager.reward;
            }

            ClearTalk.text = DataMng.Instance.TextData[42];
            BttText.text = DataMng.Instance.TextData[44];
            IconImage.sprite = WinImage;
        }
        else
        {
            if (MiniGameManager.IsFristScreenShot == false)
            {
                SoundMng.Instance.Play_Mini_Lose();
            }

            BttText.text = DataMng.Instance.TextData[45];
            ClearTalk.text = DataMng.Instance.TextData[43];
            IconImage.sprite = LoseImage;
        }
    }
}
