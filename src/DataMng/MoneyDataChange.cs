/*
 * Shows Money or Dia plus a localized label on this object's Text, chosen by TextID (1 or 2; other
 * values leave the text alone). It redraws on EventMng's UiChangeEvent and rereads the label first
 * on UiAllChange.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyDataChange : MonoBehaviour
{
    private Text mText;
    private string MoneyText;

    public int TextID;
    public int MoneyTextNumber;

    private void Awake()
    {
        mText = GetComponent<Text>();

        MoneyText = DataMng.Instance.TextData[MoneyTextNumber];

        // Nothing is drawn here, so the text keeps its scene value until one of these events
        // fires.
        EventMng.Instance.UiChangeEvent += TextChange;
        EventMng.Instance.UiAllChange += TextDataChange;

    }

    public void TextDataChange()
    {
        MoneyText = DataMng.Instance.TextData[MoneyTextNumber];
        TextChange();
    }
    public void TextChange()
    {
        switch (TextID)
        {
            case 1:
                mText.text = DataMng.Instance.Money + " " + MoneyText;
                break;
            case 2:
                mText.text = DataMng.Instance.Dia + " " + MoneyText;
                break;
        }
    }
}
