using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets this label to TextData[TextNumber] in the shared font, once at Start. TextNumber must be a
/// valid index.
/// </summary>
public class TutorialTextCtrl : MonoBehaviour
{
    public int TextNumber;
    Text mMyText;
    // Start is called before the first frame update
    void Start()
    {
        mMyText = GetComponent<Text>();
        mMyText.text = DataMng.Instance.TextData[TextNumber];
        mMyText.font = DataMng.Instance.MyFont;
    }
}
