/*
 * Plain serializable records for the game's tables: object prices, per-object upgrade rules, shop
 * entries, food names and stories, and localized strings, each table with a wrapper class holding
 * one List. cBlender groups scene references. Food joins an object's cObj_Data and
 * cObj_UpgradeData with the live level kept in DataMng.FoodLevel, and derives its price and
 * upgrade cost from them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class cObj_UpgradeData
{
    public int Dia;
    public int Upgrade_Id;
    public int Obj_Id;
    public int Buy_Method;
    public int Upgrade_Price;
    public int Max_Level;
    public int Base_Spec;
    public int Upgrade_Spec;
}

[System.Serializable]
public class cobj_UpgradeDataList
{
    public List<cObj_UpgradeData> List;
}

[System.Serializable]
public class cObj_Data
{
    public int Obj_Id;
    public int Category_Id;
    public int Stuff_Id;
    public int Buy_Method;
    public int Buy_Price;
    public int Sell_Price;
    public int Dia_Price;
}

[System.Serializable]
public class cObj_DataList
{
    public List<cObj_Data> List;
}



[System.Serializable]
public class cFood_DataList
{
    public List<cFood_Data> List;
}

[System.Serializable]
public class cFood_Data
{
    public int ID;
    public string Name;
    public string Story;
}
[System.Serializable]
public class cShop_DataList
{
    public List<cShop_Data> List;
}

[System.Serializable]
public class cShop_Data
{
    public int Base_Spec;
    public int Buy_Method;
    public int Buy_Price;
    public int Max_Lv;
    public int Sell_Price;
    public int Upgrade_Id;
    public int Upgrade_Price;
    public float Upgrade_Spec;
    public string Upgrade_Info;
    public string Upgrade_Name;
}

[System.Serializable]
public class cBlender
{
    public GameObject Blender;
    public Image Blender_Image;
    public Image Blender_FlavorImage;
    public Sprite Blender_OrignalImage;
    public Sprite Blender_PointImage;
}
[System.Serializable]
public class Food
{
    public Sprite mFoodimg;
    public BoxCollider2D Colider;
    public Vector2 LocalSacle;
    public cObj_Data Data;
    public cObj_UpgradeData UpgleData;
    public Vector2 ShadowPos;
    public Vector2 ShadowSize;

    public int LayerNumber;

    public int ID
    {
        get
        {
            return Data.Obj_Id;
        }
    }

    public int Price
    {
        get
        {
            // Price grows linearly from Base_Spec at level 1: with Base_Spec 10, Upgrade_Spec 5
            // and Level 3 it is 10 + 5 × 2 = 20.
            return UpgleData.Base_Spec + UpgleData.Upgrade_Spec * (Level - 1);
        }
    }

    public int UpgradePrice
    {
        get
        {
            // Cost of the next upgrade, scaling with the current level: Buy_Price 100,
            // Upgrade_Price 50 and Level 2 give 100 + 50 × 2 = 200.
            return Data.Buy_Price + UpgleData.Upgrade_Price * Level;
        }
    }

    public int Level
    {
        get
        {
            // FoodLevel is indexed by Obj_Id itself and may exceed Max_Level; the getter clamps
            // it, so Price and UpgradePrice stop growing at the cap.
            if (DataMng.Instance.FoodLevel[Data.Obj_Id] >= UpgleData.Max_Level)
                return UpgleData.Max_Level;

            return DataMng.Instance.FoodLevel[Data.Obj_Id];
        }
    }

    public int MaxLevel
    {
        get
        {
            return UpgleData.Max_Level;
        }
    }
}

[System.Serializable]
public class cLanguage
{
    public int ID;
    public string Value;
}
[System.Serializable]
public class cLanguage_DataList
{
    public List<cLanguage> List;
}
