/*
 * Shows five customer portraits whose look follows DataMng.CustomerState each time the panel is
 * enabled. A happy customer's button starts that customer's ending.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MemorialCtrl : MonoBehaviour {


    public List<Image> ImageList;
    private void OnEnable()
    {
        // Customer i uses sprite 15 + 2i when sad and 16 + 2i when happy, so customer 2 uses
        // sprites 19 and 20. A normal customer uses the sprite index stored in
        // DifficulCustomer[i]. None tints the image black and leaves its sprite unchanged.
        for (int i = 0; i < 5; i++)
        {
            switch (DataMng.Instance.CustomerState[i])
            {
                case eCustomerState.None:
                    ImageList[i].color = Color.black;
                    break;
                case eCustomerState.Sad:
                    ImageList[i].color = Color.white;
                    ImageList[i].sprite = DataMng.Instance.CustomerImageList[i*2+15];
                    break;
                case eCustomerState.Nomal:
                    ImageList[i].color = Color.white;
                    ImageList[i].sprite = DataMng.Instance.CustomerImageList[DataMng.Instance.DifficulCustomer[i]];
                    break;
                case eCustomerState.Happy:
                    ImageList[i].color = Color.white;
                    ImageList[i].sprite = DataMng.Instance.CustomerImageList[i * 2 + 16];
                    break;
            }
        }
    }
    public void Button_Down(int CustomerButtonNumber)
    {
        switch (DataMng.Instance.CustomerState[CustomerButtonNumber])
        {
            case eCustomerState.None:
                break;
            case eCustomerState.Sad:
                break;
            case eCustomerState.Nomal:
                break;
            case eCustomerState.Happy:
                // Only Happy does anything. It is ignored while an ending is playing, and it needs
                // FindFrom at CustomerButtonNumber + 1, so button 0 requires map 1 to be found.
                if (EventMng.Instance.mIsEnding)
                {
                    break;
                }
                if (DataMng.Instance.FindFrom[CustomerButtonNumber+1])
                    EventMng.Instance.Ending(CustomerButtonNumber);
                break;
        }
    }
}
