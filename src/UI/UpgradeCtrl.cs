/*
 * Handles one row of the food upgrade list, found by ButtonNumber in FoodUpgradeMng.Obj, in one of
 * three modes set by State: 0 only plays an empty sound, 1 is a claimable diamond gift, and 2 is a
 * paid upgrade. UpgradeButtonDown looks up the row's food and stores its id and Food data, and
 * ButtonUp reuses them, so the press must come before the release. After a change, both refresh
 * the list through FoodUpgradeMng.DataUpdate. Each button also pokes the tutorial while the
 * PlayerPrefs key Tuto1 is 0 or missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeCtrl : MonoBehaviour {
    public int ButtonNumber;
    public int State;

    public GameObject MoneyImg;
    
    private int Obj_Id;
    private Food TempFood;

    public void UpgradeButtonDown()
    {
        // Indexes differ by table: FoodList and FoodGift use Obj_Id - 1, while FoodLevel and
        // FoodData use Obj_Id directly.
        Obj_Id = DataMng.Instance.FoodUpgradeMng.Obj[ButtonNumber].ObjID;
        TempFood = DataMng.Instance.FoodList[Obj_Id - 1].GetComponent<FoodCtrl>().Data;

        switch (State)
        {
            case 0:
                SoundMng.Instance.Play_UI_Empty();
                break;

            case 1:
                GetComponent<Image>().sprite = DataMng.Instance.ImageUpgleGiftDown;
                break;

            case 2:
                // Money is checked before the level cap, so a food that is already maxed but
                // unaffordable still triggers the angry reaction.
                if (DataMng.Instance.Money < TempFood.UpgradePrice)
                {
                    EventMng.Instance.DogAngryProdStart();
                }
                else if (TempFood.MaxLevel <= DataMng.Instance.FoodLevel[Obj_Id])
                {

                }
                else
                {
                    SoundMng.Instance.Play_UI_Upgrade_Food();
                    // The current UpgradePrice is paid before the level is raised, so the charge
                    // uses the level before the upgrade.
                    EventMng.Instance.MoneyChange(-TempFood.UpgradePrice);
                    DataMng.Instance.FoodLevel[Obj_Id]++;
                    if(DataMng.Instance.CurrentMap != eMap.Max)
                        DataMng.Instance.FoodUpgradeMng.DataUpdate((int)DataMng.Instance.CurrentMap);
                    else
                        DataMng.Instance.FoodUpgradeMng.DataUpdate(37);

                    EventMng.Instance.DogProdStart();
                }
                // The pressed sprite is set in every State 2 outcome, including a refusal, and
                // ButtonUp restores ImageUpgleOn.
                GetComponent<Image>().sprite = DataMng.Instance.ImageUpgleDown;
                break;
        }
    }

    public void ButtonUp()
    {
        switch(State)
        {
            case 0:
                break;
            case 1:
                DataMng.Instance.EffectMng.Effect_DiaPick(transform.position);
                // Shows the gift's Dia amount at MoneyImg; the flag set below marks the gift as
                // taken before the list is redrawn.
                DataMng.Instance.EffectMng.PoP(2, MoneyImg.transform.position, TempFood.UpgleData.Dia);
                DataMng.Instance.FoodGift[Obj_Id - 1] = true;
                if (DataMng.Instance.CurrentMap != eMap.Max)
                    DataMng.Instance.FoodUpgradeMng.DataUpdate((int)DataMng.Instance.CurrentMap);
                else
                    DataMng.Instance.FoodUpgradeMng.DataUpdate(37);
                if (PlayerPrefs.GetInt("Tuto1", 0) == 0)
                {
                    EventMng.Instance.Tutorial.GetComponent<TutorialButtonCtrl>().Tutorial_Food_Button_Down();
                }
                break;
            case 2:
                GetComponent<Image>().sprite = DataMng.Instance.ImageUpgleOn;
                if (PlayerPrefs.GetInt("Tuto1", 0) == 0)
                {
                    EventMng.Instance.Tutorial.GetComponent<TutorialButtonCtrl>().Tutorial_Food_Button_Down();
                }
                break;
        }
    }

    public void InfoButtonDown()
    {
        FoodInfoPopUpCtrl Popup = DataMng.Instance.FoodInfoPopUp.GetComponent<FoodInfoPopUpCtrl>();
        int Id = DataMng.Instance.FoodUpgradeMng.Obj[ButtonNumber].ObjID;

        Popup.PopUpUpdate(DataMng.Instance.FoodList[Id - 1].GetComponent<FoodCtrl>().Data.mFoodimg,
            DataMng.Instance.FoodData[Id].Name, DataMng.Instance.FoodData[Id].Story,
            DataMng.Instance.FoodUpgradeMng.Obj[ButtonNumber].Level, DataMng.Instance.FoodList[Id-1].GetComponent<FoodCtrl>().Data.Price
            , DataMng.Instance.FoodUpgradeMng.Obj[ButtonNumber].LevelBar);

        DataMng.Instance.FoodInfoPopUp.SetActive(true);
        if (PlayerPrefs.GetInt("Tuto1", 0) == 0)
        {
            EventMng.Instance.Tutorial.GetComponent<TutorialButtonCtrl>().Tutorial_Food_Button_Down();
        }
    }
}
