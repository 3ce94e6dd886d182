/*
 * Fills a food information popup. Both PopUpUpdate overloads play the popup sound, set the sprite
 * and have FoodImageSizePath resize it, then write the name, description and price. The first
 * overload copies the level and the slider's range and value from the caller, while the second
 * shows level 1 with a full 0–10 bar. PopUpEnd hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodInfoPopUpCtrl : MonoBehaviour {

    public Image img;
    public Text NameText;
    public Text InfoText;
    public Text PriceText;
    public Text LevelText;

    
    public Slider MySlider;
    public void PopUpUpdate(Sprite NewImage,string _NameText, string _InfoText, int Level, int Price, Slider _slider)
    {
        SoundMng.Instance.Play_UI_PopUp();
        img.sprite = NewImage;
        img.gameObject.GetComponent<FoodImageSizePath>().SizePath();
        NameText.text = _NameText;
        InfoText.text = _InfoText;
        PriceText.text = Price.ToString();
        LevelText.text = Level.ToString();
        MySlider.minValue = _slider.minValue;
        MySlider.maxValue = _slider.maxValue;
        MySlider.value = _slider.value;
    }

    public void PopUpUpdate(Sprite NewImage, string _NameText, string _InfoText, int Price)
    {
        SoundMng.Instance.Play_UI_PopUp();
        img.sprite = NewImage;
        img.gameObject.GetComponent<FoodImageSizePath>().SizePath();

        NameText.text = _NameText;
        InfoText.text = _InfoText;
        PriceText.text = Price.ToString();
        LevelText.text = 1.ToString();
        MySlider.minValue = 0;
        MySlider.maxValue = 10;
        MySlider.value = 10;
    }

    public void PopUpEnd()
    {
        gameObject.SetActive(false);
    }

	private void OnEnable()
	{
        // Each time the popup is shown, the name, info and price texts switch to DataMng's font;
        // LevelText keeps its own font.
        NameText.font = DataMng.Instance.MyFont;
        InfoText.font = DataMng.Instance.MyFont;
        PriceText.font = DataMng.Instance.MyFont;
    }
}
