/*
 * Shows the last tier of foods. On enable, images for found foods turn white, and PopUpActive
 * fills and opens the info popup for the given food number.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class LastFoodUpgradeCtrl : MonoBehaviour {

    public List<Image> FoodImageList;
    public GameObject PopUpObj;

    private void OnEnable()
    {
        // The first FindFoodNumber - 45 images are whitened. For example, 48 whitens images 0 to
        // 2, and 45 or less whitens none.
        for (int i = DataMng.Instance.FindFoodNumber-45, j = 0; j < i; j++)
        {
            FoodImageList[j].color = Color.white; 
        }
    }

    public void PopUpActive(int number)
    {
        if (number > DataMng.Instance.FindFoodNumber)
        {
            return;
        }

        // FoodList is read at number - 1, while FoodData is read at number itself.
        PopUpObj.GetComponent<FoodInfoPopUpCtrl>().PopUpUpdate(
            DataMng.Instance.FoodList[number - 1].GetComponent<FoodCtrl>().Data.mFoodimg,
            DataMng.Instance.FoodData[number].Name,
            DataMng.Instance.FoodData[number].Story,
            DataMng.Instance.FoodList[number-1].GetComponent<FoodCtrl>().Data.Price);

        PopUpObj.SetActive(true);
    }
}
