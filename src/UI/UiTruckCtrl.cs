/*
 * Shows the truck's upgrade progress from DataMng.UpgradeLevel[6]: up to five Image slots display
 * the truck sprites of the current block of five levels, and a Text shows the name for that block.
 * Start hides all slots, builds the name list from TextData 124–128 and draws once. UiAllChange
 * then runs Language, which reloads the font and names and redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiTruckCtrl : MonoBehaviour {
    public Image Up1;
    public Image Up2;
    public Image Up3;
    public Image Up4;
    public Image Up5;

    public RectTransform TruckScroll;

    public Text TruckName;
    /// <summary>
    /// Holds one name per block of five truck levels, filled in Start and rebuilt by Language so it
    /// follows the current language.
    /// </summary>
    private List<string> TruckNameList;

    void Start () {
        Up1.enabled = false;
        Up2.enabled = false;
        Up3.enabled = false;
        Up4.enabled = false;
        Up5.enabled = false;

        EventMng.Instance.UiAllChange += Language;

        TruckNameList = new List<string>();
        TruckNameList.Add(DataMng.Instance.TextData[124]);
        TruckNameList.Add(DataMng.Instance.TextData[125]);
        TruckNameList.Add(DataMng.Instance.TextData[126]);
        TruckNameList.Add(DataMng.Instance.TextData[127]);
        TruckNameList.Add(DataMng.Instance.TextData[128]);

        TruckChange();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start on the first activation and again on every later one, so the
        // scroll view's y resets to 20 each time the panel opens.
        TruckScroll.anchoredPosition = new Vector2(TruckScroll.anchoredPosition.x, 20);
    }

    public void Language()
    {
        TruckName.font = DataMng.Instance.MyFont;

        TruckNameList.Clear();
        TruckNameList.Add(DataMng.Instance.TextData[124]);
        TruckNameList.Add(DataMng.Instance.TextData[125]);
        TruckNameList.Add(DataMng.Instance.TextData[126]);
        TruckNameList.Add(DataMng.Instance.TextData[127]);
        TruckNameList.Add(DataMng.Instance.TextData[128]);
        TruckChange();
    }

	public void TruckChange () {


        int TruckLevel = DataMng.Instance.UpgradeLevel[6];

        // Levels past the sprite table are not drawn at all, leaving the slots and name from the
        // previous call.
        if (TruckLevel > DataMng.Instance.TruckImage.Length)
        {
            return;
        }

        // Level % 5 is how many slots the current block fills, and slot k takes sprite index
        // (block start + k − 1): at level 7, 7 % 5 = 2, so Up1 gets TruckImage[5] and Up2 gets
        // TruckImage[6].
        if (TruckLevel % 5 == 1)
        {
            Up1.sprite = DataMng.Instance.TruckImage[TruckLevel-1];
            Up1.enabled = true;
            // Only remainder 1 switches the higher slots off; the other branches only turn slots
            // on, so slots above the current count keep whatever state earlier calls left.
            Up2.enabled = false;
            Up3.enabled = false;
            Up4.enabled = false;
            Up5.enabled = false;
        }
        else if(TruckLevel % 5 == 2)
        {
            Up2.sprite = DataMng.Instance.TruckImage[TruckLevel - 1];
            Up1.sprite = DataMng.Instance.TruckImage[TruckLevel - 2];
            Up1.enabled = true;
            Up2.enabled = true;
        }
        else if (TruckLevel % 5 == 3)
        {
            Up3.sprite = DataMng.Instance.TruckImage[TruckLevel - 1];
            Up2.sprite = DataMng.Instance.TruckImage[TruckLevel - 2];
            Up1.sprite = DataMng.Instance.TruckImage[TruckLevel - 3];
            Up1.enabled = true;
            Up2.enabled = true;
            Up3.enabled = true;
        }
        else if (TruckLevel % 5 == 4)
        {
            Up4.sprite = DataMng.Instance.TruckImage[TruckLevel - 1];
            Up3.sprite = DataMng.Instance.TruckImage[TruckLevel - 2];
            Up2.sprite = DataMng.Instance.TruckImage[TruckLevel - 3];
            Up1.sprite = DataMng.Instance.TruckImage[TruckLevel - 4];
            Up1.enabled = true;
            Up2.enabled = true;
            Up3.enabled = true;
            Up4.enabled = true;
        }
        else if (TruckLevel % 5 == 0)
        {
            // Remainder 0 means a full block; for example, level 10 shows TruckImage[5] through
            // [9] in Up1–Up5.
            Up5.sprite = DataMng.Instance.TruckImage[TruckLevel - 1];
            Up4.sprite = DataMng.Instance.TruckImage[TruckLevel - 2];
            Up3.sprite = DataMng.Instance.TruckImage[TruckLevel - 3];
            Up2.sprite = DataMng.Instance.TruckImage[TruckLevel - 4];
            Up1.sprite = DataMng.Instance.TruckImage[TruckLevel - 5];
            Up1.enabled = true;
            Up2.enabled = true;
            Up3.enabled = true;
            Up4.enabled = true;
            Up5.enabled = true;
        }

        NameChange();

	}

    private void NameChange()
    {
        // Each run of five levels maps to the next name entry: levels 1–5 use entry 0, 6–10 entry
        // 1, and so on; levels that match no case leave the name unchanged.
        switch(DataMng.Instance.UpgradeLevel[6])
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                TruckName.text = TruckNameList[0];
                break;

            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                TruckName.text = TruckNameList[1];
                break;

            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                TruckName.text = TruckNameList[2];
                break;

            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                TruckName.text = TruckNameList[3];
                break;
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                TruckName.text = TruckNameList[4];
                break;
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
                TruckName.text = TruckNameList[5];
                break;
        }
    }
}
