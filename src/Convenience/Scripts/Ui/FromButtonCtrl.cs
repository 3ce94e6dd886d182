/*
 * Drives the button for one map, From, whose found flag sits in DataMng.FindFrom at FromNumber. On
 * Start, a map that is already found is activated through EventMng, and the map backgrounds are
 * refreshed either way. ButtonDown ignores maps that are not found. In Home mode with IsDifficult
 * set, it angers the customer and shows a toast instead. It also does nothing during fever, a
 * fight, an open popup, the magnet or a festival.
 */
using UnityEngine;
using UnityEngine.UI;

public class FromButtonCtrl : MonoBehaviour {

    public eMap From;
    public int FromNumber;

    private Image _Image;
    private void Awake()
    {
        _Image = GetComponent<Image>();
    }

    void Start ()
    {
        if (DataMng.Instance.FindFrom[FromNumber])
        {
            EventMng.Instance.FromActive(From);
        }
        EventMng.Instance.FromBackGroundPath();
    }
    public void ColorChange()
    {
        // Only Home mode does anything here: a found map's button is tinted full white, and the
        // other modes leave the colour unchanged.
        switch (DataMng.Instance.CurrentGameMode)
        {
            case eGameMode.Home:
                if (DataMng.Instance.FindFrom[FromNumber])
                {
                    _Image.color = new Color32(255, 255, 255, 255);
                }
                break;
            case eGameMode.Food:
                break;
            case eGameMode.Truck:
                break;
            case eGameMode.Shop:
                break;
        }
    }

    public void ButtonDown()
    {
        if (!DataMng.Instance.FindFrom[FromNumber])
            return;

        if (DataMng.Instance.IsDifficult && DataMng.Instance.CurrentGameMode == eGameMode.Home)
        {
            EventMng.Instance.CustomerAngry();
            EventMng.Instance.TostMesseage_FestivalFailure();
            return;
        }

        if (DataMng.Instance.FiverOn || DataMng.Instance.FightOn || DataMng.Instance.PopUp.activeSelf || DataMng.Instance.IsMagnet || DataMng.Instance.IsFestival)
            return;

        ColorChange();
        // In Home mode the stage and mixer switch to From, the blender resets, and the food size
        // text is refreshed.
        switch (DataMng.Instance.CurrentGameMode)
        {
            case eGameMode.Home:
                EventMng.Instance.ChangeStage(From);
                EventMng.Instance.ChangeMixer(From);
                DataMng.Instance.BlenderObj.FromInit();
                EventMng.Instance.FoodSizeTextChange();

                // The Korean tutorial opens when the "Tuto3" preference is still 0, the chosen map
                // is eMap.Max and the tutorial's IsJameson flag is off.
                if (PlayerPrefs.GetInt("Tuto3") == 0 && From == eMap.Max && !EventMng.Instance.Tutorial.GetComponent<TutorialButtonCtrl>().IsJameson)
                {
                    EventMng.Instance.Tutorial.GetComponent<TutorialButtonCtrl>().KoreanTutorialOn();
                }
                break;
            case eGameMode.Food:
                break;
            case eGameMode.Truck:
                break;
            case eGameMode.Shop:
                break;
        }
    }
}
