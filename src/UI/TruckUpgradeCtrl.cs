/*
 * One truck upgrade row for the ShopData entry at UpgradeId. DataInit shows its name, info, level
 * and price, or MAX at the top level, and runs on every enable and whenever EventMng's
 * UpgradeDataInitEvent fires. Below max level and with enough money, ButtonDown pays, raises the
 * level and writes the new spec into the DataMng setting tied to the id, or changes the truck for
 * id 6; with too little money it only calls DogAngryProdStart. A purchase also sets Tuto2 and
 * posts the first-upgrade achievement once.
 */
using UnityEngine;
using UnityEngine.UI;

// 트럭 화면의 업그레이드 항목 (ShopData 1~6)
public class TruckUpgradeCtrl : MonoBehaviour {

    public int UpgradeId;
    public Text NameText;
    public Text InfoText;
    public Text LevelText;
    public Text PriceText;
    public UiTruckCtrl Truck;

    private void Awake()
    {
        EventMng.Instance.UpgradeDataInitEvent += DataInit;
    }

    private void OnEnable()
    {
        DataInit();
    }

    int Price(cShop_Data Data, int Level)
    {
        // Price rises linearly: with Buy_Price 100 and Upgrade_Price 50, buying at level 0 costs
        // 100 and buying at level 3 costs 250.
        return Data.Buy_Price + Data.Upgrade_Price * Level;
    }

    public void DataInit()
    {
        cShop_Data Data = DataMng.Instance.ShopData[UpgradeId];
        int Level = DataMng.Instance.UpgradeLevel[UpgradeId];

        NameText.font = DataMng.Instance.MyFont;
        InfoText.font = DataMng.Instance.MyFont;
        NameText.text = Data.Upgrade_Name;
        InfoText.text = Data.Upgrade_Info;
        LevelText.text = Level.ToString();
        PriceText.text = Level >= Data.Max_Lv ? "MAX" : Price(Data, Level).ToString();
    }

    public void ButtonDown()
    {
        cShop_Data Data = DataMng.Instance.ShopData[UpgradeId];
        int Level = DataMng.Instance.UpgradeLevel[UpgradeId];

        if (Level >= Data.Max_Lv)
            return;

        if (DataMng.Instance.Money < Price(Data, Level))
        {
            EventMng.Instance.DogAngryProdStart();
            return;
        }

        EventMng.Instance.MoneyChange(-Price(Data, Level));
        Level++;
        DataMng.Instance.UpgradeLevel[UpgradeId] = Level;

        // Spec follows the new level, so the first purchase gives Base_Spec and reaching level 3
        // gives Base_Spec + 2 × Upgrade_Spec.
        float Spec = Data.Base_Spec + Data.Upgrade_Spec * (Level - 1);
        switch (UpgradeId)
        {
            case 1: DataMng.Instance.FiverEndTime = Spec; break;
            case 2: DataMng.Instance.FoodMutation = Spec; break;
            case 3: DataMng.Instance.FiverOnSize = Spec; break;
            case 4: DataMng.Instance.CustomerTime = Spec; break;
            case 5: DataMng.Instance.MagnetCoolTime = Spec; break;
            case 6: Truck.TruckChange(); break;
        }

        PlayerPrefs.SetInt("Tuto2", 1);

        if (DataMng.Instance.Achievement_FristTruckUpgle == false)
        {
            //업적받기
            SocialMng.instance.PostAchievements(GPGSIds.achievement_kitchen_helper);
            DataMng.Instance.Achievement_FristTruckUpgle = true;
            PlayerPrefs.SetInt("FristTruckUpgle", 1);
        }

        EventMng.Instance.DogProdStart();
        SoundMng.Instance.Play_UI_Upgrade_Truck();
        EventMng.Instance.TruckUpgradeDataInitEvent();
    }
}
