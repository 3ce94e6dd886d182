/*
 * Fills the food upgrade panel. On enable it picks the current map's first food number, or 37 for
 * the last map, and DataUpdate copies nine consecutive foods from DataMng into the UpgradeObjeckt
 * slots. DataApply sets each slot's level bar, image and button, picking a locked, gift or upgrade
 * state from FindFoodNumber and FoodGift, and DataUpdate saves through SaveLoadMng afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UpgradeObjeckt {
    public Sprite Img;  // 아이템 이미지 (스프라이트)
    public int ObjID;   // 아이템 ID
    public Slider LevelBar;
    public Image FoodImage;
    public Image MoneyImg;
    public Text FoodUpPrice;    // 아이템 업그레이드 비용
    public GameObject Btt;
    public GameObject FoodImg;
    public GameObject Information;
    public GameObject MaxLevelButton;
    public int Level;
}


public class UpgradeMng : MonoBehaviour
{
    /// <summary>
    /// Needs at least nine entries, one per food written by DataUpdate.
    /// </summary>
    public UpgradeObjeckt[] Obj;    // 업그레이드창에 표시될 데이터를 저장합니다
    public Sprite GoldImg;
    public Sprite DiaImag;
    public GameObject FoodList;
    public GameObject LastFoodList;
    private void OnEnable() {
        // UpgradeMng의 DataUpdate 메소드를 실행시킵니다.
        EventMng.Instance.DogInit();
        if(DataMng.Instance.CurrentMap != eMap.Max)
            DataUpdate((int)DataMng.Instance.CurrentMap);
         else
            DataUpdate(37);
    }
    //지정된 맵번호의 음식 데이터를 Obj 배열에 설정합니다.
    public void DataUpdate(int MapNumber)
    {
        if(DataMng.Instance.CurrentMap != eMap.Max){
            FoodList.SetActive(true);
            LastFoodList.SetActive(false);
        }
        else{
            FoodList.SetActive(false);
            LastFoodList.SetActive(true);
        }
        int mCount = 0;
        //요리 레벨 UI를 표시해주기 위한 반복문 요리레벨 + 9까지 반복문 진행
        for(int i = MapNumber -1 ; i < MapNumber + 8; i++)
        {
            // The loop covers FoodList indices MapNumber-1 to MapNumber+7, so 10 gives indices 9
            // to 17, food IDs 10 to 18 and slots 0 to 8; this guard skips any index of 45 or more.
            if(i >= (int)eMap.Max - 1)
                continue;
            Food data = DataMng.Instance.FoodList[i].GetComponent<FoodCtrl>().Data;
            DataApply(mCount, i+1, data.mFoodimg,data.Level,data.MaxLevel,data.UpgradePrice, data.ID);
            mCount++;
        }
        SaveLoadMng.Instance.Save();
    }
    private void DataApply(int index, int FoodId, Sprite img, int Level, int MaxLevel, int Upprice, int Gift)
    {
        Obj[index].Img = img;
        Obj[index].ObjID = FoodId;
        Obj[index].LevelBar.minValue = 1.0f;
        Obj[index].LevelBar.maxValue = MaxLevel;
        Obj[index].LevelBar.value = Level;
        Obj[index].FoodImage.sprite = img;
        Obj[index].Level = Level;
        
        // At max level the upgrade button is swapped for MaxLevelButton, while the state steps
        // below still update the hidden button.
        if(Level >= MaxLevel)
        {
            Obj[index].Btt.SetActive(false);
            Obj[index].MaxLevelButton.SetActive(true);
        }
        else
        {
            Obj[index].Btt.SetActive(true);
            Obj[index].MaxLevelButton.SetActive(false);
        }

        // Foods with an ID up to FindFoodNumber show in full colour, and FoodGift, indexed by ID −
        // 1, then picks State 2 with a gold price or State 1 with no price; other foods are
        // blacked out with State 0.
        if(Obj[index].ObjID <= DataMng.Instance.FindFoodNumber)
        {
            Obj[index].FoodImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            if(DataMng.Instance.FoodGift[Obj[index].ObjID-1])
            {
                Obj[index].FoodUpPrice.text = Upprice.ToString();
                Obj[index].Btt.GetComponent<Image>().sprite = DataMng.Instance.ImageUpgleOn;
                Obj[index].Btt.GetComponent<UpgradeCtrl>().State = 2;
                Obj[index].Btt.transform.GetChild(0).gameObject.SetActive(true);
                Obj[index].MoneyImg.enabled = true;
                Obj[index].MoneyImg.sprite = GoldImg;
                Obj[index].Information.SetActive(true);
            }
            else
            {
                Obj[index].FoodUpPrice.text = string.Empty;
                Obj[index].Btt.GetComponent<Image>().sprite = DataMng.Instance.ImageUpgleGift;
                Obj[index].Btt.GetComponent<UpgradeCtrl>().State = 1;
                Obj[index].MoneyImg.enabled = false;
                Obj[index].Btt.transform.GetChild(0).gameObject.SetActive(true);
                Obj[index].Information.SetActive(true);
            }
        }
        else
        {
            Obj[index].FoodImage.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            Obj[index].Btt.GetComponent<Image>().sprite = DataMng.Instance.ImageUpgleLock;
            Obj[index].Btt.GetComponent<UpgradeCtrl>().State = 0;
            Obj[index].Btt.transform.GetChild(0).gameObject.SetActive(false);
            Obj[index].Information.SetActive(false);
        }
    }
}
