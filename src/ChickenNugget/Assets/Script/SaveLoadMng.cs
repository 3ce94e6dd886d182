/*
 * Saves DataMng by copying each public field whose name matches one in cSaveData and writing the
 * result as JSON under the PlayerPrefs key "SaveData"; Load copies the same fields back. The two
 * level dictionaries are stored as value lists and rebuilt with keys from 1. Food on the field is
 * saved separately under "FoodSave" as ID, map index and position for each object.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// DataMng와 같은 이름의 값들을 저장한다
[System.Serializable]
public class cSaveData
{
    /// <summary>
    /// Names must match DataMng fields exactly; a field with no match in DataMng is skipped and
    /// never saved or loaded.
    /// </summary>
    public int Money, Dia, FindFoodNumber, DifficultFoodNumber, CurrentPan, TutorialProgress, UserPickCharagerNumber, CustomerNumber;
    public eMap CurrentMap;
    public List<bool> FoodGift;
    public bool[] BlenderHave, FindFrom, TruckUpgle, Dia_Pan_Have;
    public float FiverEndTime, FoodMutation, FiverOnSize, CustomerTime, MagnetCoolTime, FiverBar, MagnetTimeRemaining, CoolTimeRemaining;
    public bool IsDifficult, IsMagnet, IsMagnetOn;
    public eCustomerState[] CustomerState;
    public int[] CustomerStateValue;

    public List<int> FoodLevelList;
    public List<int> UpgradeLevelList;
}

[System.Serializable]
public class cFoodSave
{
    public int ID;
    public int Map;
    public float X, Y;
}

[System.Serializable]
public class cFoodSaveList
{
    /// <summary>
    /// JsonUtility cannot write a bare list at the top level, so the list sits in this wrapper
    /// object.
    /// </summary>
    public List<cFoodSave> List;
}

public class SaveLoadMng : MonoBehaviour
{
    private static SaveLoadMng _instance;

    public static SaveLoadMng Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(SaveLoadMng)) as SaveLoadMng;
            }

            return _instance;
        }
    }

    public void Save()
    {
        cSaveData Data = new cSaveData();

        foreach (FieldInfo Field in typeof(cSaveData).GetFields())
        {
            FieldInfo Target = typeof(DataMng).GetField(Field.Name);
            if (Target != null)
                Field.SetValue(Data, Target.GetValue(DataMng.Instance));
        }

        // Only the values are kept, and Load renumbers them 1, 2, 3, so {1:3, 2:0, 3:5} comes back
        // intact only when the keys run 1 to n in enumeration order.
        Data.FoodLevelList = new List<int>(DataMng.Instance.FoodLevel.Values);
        Data.UpgradeLevelList = new List<int>(DataMng.Instance.UpgradeLevel.Values);

        PlayerPrefs.SetString("SaveData", JsonUtility.ToJson(Data));
    }

    // 저장이 없으면 false (새 게임)
    public bool Load()
    {
        // With no save, DataMng is left untouched.
        if (!PlayerPrefs.HasKey("SaveData"))
            return false;

        cSaveData Data = JsonUtility.FromJson<cSaveData>(PlayerPrefs.GetString("SaveData"));

        foreach (FieldInfo Field in typeof(cSaveData).GetFields())
        {
            FieldInfo Target = typeof(DataMng).GetField(Field.Name);
            if (Target != null)
                Target.SetValue(DataMng.Instance, Field.GetValue(Data));
        }

        DataMng.Instance.FoodLevel = new Dictionary<int, int>();
        for (int i = 0; i < Data.FoodLevelList.Count; i++)
            DataMng.Instance.FoodLevel[i + 1] = Data.FoodLevelList[i];

        DataMng.Instance.UpgradeLevel = new Dictionary<int, int>();
        for (int i = 0; i < Data.UpgradeLevelList.Count; i++)
            DataMng.Instance.UpgradeLevel[i + 1] = Data.UpgradeLevelList[i];

        return true;
    }

    // 맵마다 필드 위의 음식
    public void FoodSave()
    {
        cFoodSaveList Data = new cFoodSaveList { List = new List<cFoodSave>() };

        // The outer index of FoodCurrentList is stored as Map.
        for (int i = 0; i < FoodMng.Instance.FoodCurrentList.Length; i++)
        {
            foreach (GameObject Food in FoodMng.Instance.FoodCurrentList[i])
            {
                Data.List.Add(new cFoodSave
                {
                    ID = Food.GetComponent<FoodCtrl>().Data.ID,
                    Map = i,
                    X = Food.transform.position.x,
                    Y = Food.transform.position.y
                });
            }
        }

        PlayerPrefs.SetString("FoodSave", JsonUtility.ToJson(Data));
    }

    public List<cFoodSave> FoodLoad()
    {
        // Returning an empty list instead of null lets callers loop without a check.
        if (!PlayerPrefs.HasKey("FoodSave"))
            return new List<cFoodSave>();

        return JsonUtility.FromJson<cFoodSaveList>(PlayerPrefs.GetString("FoodSave")).List;
    }
}
