/*
 * Fills the new-food popup: it plays the popup sound, sets the picture and refits its size, then
 * gives both texts the shared font before setting the name and story.
 */
using UnityEngine;
using UnityEngine.UI;

// 새로운 음식을 찾았을 때 팝업
public class PopUpCtrl : MonoBehaviour {

    public Image img;
    public Text NameText;
    public Text StoryText;

    public void PopUpUpdate(Sprite NewImage, string _NameText, string _StoryText)
    {
        SoundMng.Instance.Play_UI_PopUp();

        img.sprite = NewImage;
        img.gameObject.GetComponent<FoodImageSizePath>().SizePath();

        NameText.font = DataMng.Instance.MyFont;
        StoryText.font = DataMng.Instance.MyFont;

        NameText.text = _NameText;
        StoryText.text = _StoryText;
    }
}
