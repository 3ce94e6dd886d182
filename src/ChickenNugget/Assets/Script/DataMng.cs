/*
 * Holds the game's shared state as a scene singleton that is looked up lazily, and loads its data
 * at startup. Awake keeps the parent object across scene loads and reads the achievement flags. It
 * then calls JsonDataPser, which picks a language, loads the font and JSON text assets and fills
 * the food, shop and text dictionaries. Defaults are built only when SaveLoadMng reports no save,
 * and some of them come from ShopData, so parsing must come first; MiniGameLevelUpdate then runs
 * on either path. The CurrentMapConverter overloads turn a map or a food id into the 0-5 slot that
 * CustomerMng uses to index per-map collections.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DataMng : MonoBehaviour
{

    private static DataMng _instance;

    /// <summary>
    /// The instance is cached after the first lookup. Unity's bool conversion is false for a
    /// destroyed object, so a destroyed instance is looked up again, and the result is null when no
    /// DataMng is in the scene.
    /// </summary>
    public static DataMng Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(DataMng)) as DataMng;
            }

            return _instance;
        }
    }

    // 현재 게임 모드
    public eGameMode CurrentGameMode;

    // 현재 맵
    public eMap CurrentMap;

    // 맵에 배치 되어있는 Food들
    public List<GameObject> FoodList;

    // 재료의 종류

    public List<GameObject> FromList;

    public List<Sprite> CustomerImageList;
    public List<Sprite> CustomerHappayImageList;

    public List<Sprite> CustomerDifficultHappayImageList;

    public CustomerMng Customer;
    // 격투 이미지
    public Sprite[] FightImg;


    // 믹서기에 들어있는 재료
    public List<cBlender> BlenderData;

    // 믹서기 UI조작
    public MixerCtrl BlenderObj;

    // 해당 맵에 얻은 from
    public bool[] BlenderHave;

    // 해당 맵에 찾은 from
    public bool[] FindFrom;

    // Food Level
    public Dictionary<int, int> FoodLevel;

    // Food Data
    public Dictionary<int, cFood_Data> FoodData;

    // Shop Data
    public Dictionary<int, cShop_Data> ShopData;

    // Lnaguage Data
    public Dictionary<int, string> TextData;

    // Food Upgrade Level
    public Dictionary<int, int> UpgradeLevel;

    // Food Gift List
    public List<bool> FoodGift;

    /// <summary>
    /// Defaults to ShopData entry 2 when no save exists.
    /// </summary>
    public float FoodMutation;

    // Upgle Btn ImageChange 
    public Sprite ImageActive, ImageOn, ImageOff,Image_Bell,ImageUpgleOn,ImageUpgleDown,ImageUpgleLock, ImageUpgleGift, ImageUpgleGiftDown,ImageGold, ImageDia;

    // Fade In Out
    public GameObject FadeImg;

    // PopUp
    public GameObject PopUp;

    // Title -> HomeBackground 
    public GameObject HomeBackround_Fire;

    // 트럭 이미지 1~5
    public Sprite[] TruckImage;

    public GameObject From;



    //광고
    public GameObject Movie;
    public GameObject MoviePopUp;
    public GameObject MovieDog;
    public GameObject MovieDogPopUp;
    public GameObject MovieMagnet;
    public GameObject MovieMagnetPopUp;

    public GameObject FoodInfoPopUp;
    public GameObject OptionPopUp;

    public GameObject UiAll;

    //FoodCreat Size

    public int[] FoodCreatSize;

    //Fiver
    public bool FiverOn;

    /// <summary>
    /// FiverOnSize and FiverEndTime default to ShopData entries 3 and 1 when no save exists;
    /// FiverCreateSpeed gets no default here.
    /// </summary>
    public float FiverOnSize;
    public float FiverCreateSpeed;
    public float FiverEndTime;

    //Diffifulatly
    public bool IsDifficult;

    /// <summary>
    /// CustomerMng keeps this within [(int)CurrentMap, (int)CurrentMap + 9) and resets it to
    /// (int)CurrentMap when it falls outside that range or on ErrorDifficultPath.
    /// </summary>
    public int DifficultFoodNumber;

    public GameObject Fight;

    public bool FightOn;

    /// <summary>
    /// While this is set, CustomerMng's swap loop skips its turns; the festival countdown clears it
    /// when it finishes.
    /// </summary>
    public bool isDifficultImage;

    //Customer
    public float CustomerTime;

    public  int FindFoodNumber;
    // 소지금
    public int Money;
    //소지 다이아
    public int Dia;
    
    //다른 기계
    // 자석기능 사용중?
    public bool IsMagnet;
    // 자석기능 On?
    public bool IsMagnetOn;
    // Magnetony 버튼 지속시간
    public float MagnetCoolTime;
    // Magnetony 지속시간
    public float MagnetTimeRemaining;

    // 버튼 쿨타임
    public float CoolTimeRemaining;

    //Truck Upgle Data
    public bool[] TruckUpgle;

    public float CustomerSpeedUpgradeSpec;


    //Tutorial
    public int TutorialProgress;

    public int UserPickCharagerNumber;

    //Difficul

    public int[] DifficulCustomer;

    //Auto Pop


    public float AutoPopTime;

    //Festival

    public int[] FestivalPrice;


    public int CustomerNumber;



    //홈 오브젝트


    public GameObject Home;

    //Upgrade
    public UpgradeMng FoodUpgradeMng;

    //Effect
    public MoneyEffectMng EffectMng;

    public float FiverBar;



    //광고 RewFlag

    public bool IsRewald;


    #region Language

    public eLanguage CurrentLanguage;

    public Font MyFont;

    #endregion



    #region Achievement

    public bool Achievement_TreeFood;
    public bool Achievement_FristFiver;
    public bool Achievement_FristTruckUpgle;
    public bool Achievement_FristNextStage;

    #endregion

    //축제
    public bool IsFestival = true;

    /// <summary>
    /// CustomerMng hides this when the festival countdown ends.
    /// </summary>
    public GameObject FestivalBackGround;

    //그랜파쳐
    public bool IsGranfartehr = true;


    /// <summary>
    /// This file sets it only in MiniGameLevelUpdate, to 0, 2, 5, 8 or 10.
    /// </summary>
    public int MiniGameLevel;         //미니 게임

    public int Clear;
    
    public int reward;


    //셔플런치

    public bool IsCustomerFoodTalk;
    
    // red
    public bool[] Dia_Pan_Have;
    // Dia
    public int CurrentPan;

    public List<int> Dia_Pan_Parice;

    // MainMenu

    public GameObject Menu;


    // 전반적인 몬데일즈의 상태 관리 
    public eCustomerState[] CustomerState;


    // 몬델레어즈에게 보내는 음식의 Count 수
    public int[] CustomerStateValue;

    //난이도 몬델레어즈 오브젝트
    public GameObject CustomerTalk;
    // 맛있어욧
    public UnityEngine.UI.Text CustomerTalk2;
    // 나는 가져야해욧 화난얼굴
    public GameObject CustomerTalk3;


    //난이도 조절 때 몬데레어 스피치 조절
    public bool IsDifficultTalking;
    /// <summary>
    /// Awake runs before any Start, so the dictionaries and defaults exist when DataMng.Start reads
    /// them. DontDestroyOnLoad acts on the parent, so this object needs a parent, and the whole
    /// parent hierarchy survives scene changes.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this.transform.parent.gameObject);

        // Each achievement is true when its PlayerPrefs key holds any nonzero value, and false
        // when the key is missing or 0.
        if ((PlayerPrefs.GetInt("TreeFood", 0) == 0)) { Achievement_TreeFood = false; } else { Achievement_TreeFood = true; }
        if ((PlayerPrefs.GetInt("FristFiver", 0) == 0)) { Achievement_FristFiver = false; } else { Achievement_FristFiver = true; }
        if ((PlayerPrefs.GetInt("FristTruckUpgle", 0) == 0)) { Achievement_FristTruckUpgle = false; } else { Achievement_FristTruckUpgle = true; }
        if ((PlayerPrefs.GetInt("FristNextStage", 0) == 0)) { Achievement_FristNextStage = false; } else { Achievement_FristNextStage = true; }

        // Parsing comes first because the default branch below reads ShopData, and FoodLevel keys
        // follow the FoodList entries.
        JsonDataPser();



        // Load returning false means there is no usable save, so the save-backed fields get
        // starting values here; otherwise this whole block is skipped.
        if (!SaveLoadMng.Instance.Load())
        {
            #region DefaultDictionarySetting

            FoodLevel = new Dictionary<int, int>();
            UpgradeLevel = new Dictionary<int, int>();
            BlenderHave = new bool[6];
            FindFrom = new bool[6];
            TruckUpgle = new bool[5];



            // Food levels use keys 1..FoodList.Count, matching the food ids given in JsonDataPser;
            // upgrade levels use keys 1..6.
            for (int i = 0; i < FoodList.Count; i++)
            {
                FoodLevel[i + 1] = 1;
            }
            for (int i = 1; i < 7; i++)
            {
                UpgradeLevel[i] = 1;
            }

            // The loop clears indices 1..4, and 0 and 5 are set explicitly, so only slot 0 starts
            // with its blender and find flags on; TruckUpgle has five entries, 0..4, all false.
            for (int i = 1; i < 5; i++)
            {
                BlenderHave[i] = false;
                FindFrom[i] = false;
                TruckUpgle[i] = false;
            }
            BlenderHave[0] = true;
            FindFrom[0] = true;
            TruckUpgle[0] = false;
            BlenderHave[5] = false;
            FindFrom[5] = false;
            #endregion


            // Shop entries 1..5 must exist in the loaded shop JSON, or the dictionary lookup
            // throws KeyNotFoundException.
            FiverEndTime = ShopData[1].Base_Spec;
            FoodMutation = ShopData[2].Base_Spec;
            FiverOnSize = ShopData[3].Base_Spec;
            CustomerTime = ShopData[4].Base_Spec;
            MagnetCoolTime = ShopData[5].Base_Spec;



            // 고객 몬델레어즈 초기화
            CustomerState = new eCustomerState[5];
            // All five states start as None, then the first is set to Sad; the food counts below
            // all start at 0.
            for (int i = 0; i < 5; i++)
            {
                CustomerState[i] = eCustomerState.None;
            }

            CustomerState[0] = eCustomerState.Sad;




            // 고객 음식 갯수 초기화
            CustomerStateValue = new int[5];
            for(int i= 0; i<5; i++)
            {
                CustomerStateValue[i] = 0;
            }

            IsDifficultTalking = false;
        }
        // This runs after both the save path and the default path, so MiniGameLevel always matches
        // FindFrom.
        MiniGameLevelUpdate();
    }

    /// <summary>
    /// Tuto1 is set when FoodGift[0] is true. Tuto2 is set when any upgrade level 1..6 differs from
    /// 1, and the scan stops at the first one. FoodGift needs an entry at 0, and UpgradeLevel needs
    /// its keys up to that point, or the indexers throw. EventMng then refreshes the UI and the
    /// items for CurrentMap.
    /// </summary>
    void Start()
    {
        if (FoodGift[0])
        {
            PlayerPrefs.SetInt("Tuto1", 1);
        }

        for (int i = 1; i < 7; i++)
        {
            if (UpgradeLevel[i] != 1)
            {
                PlayerPrefs.SetInt("Tuto2", 1);
                break;
            }
        }

        EventMng.Instance.Uichange();
        EventMng.Instance.FromActive(CurrentMap); ;
    }


    /// <summary>
    /// Finds the unbroken run of true FindFrom entries from index 0 and maps the last index in it
    /// to a level. For example, [true, true, true, false, ...] ends at 2 and gives 5. If
    /// FindFrom[0] is false, TempLevel stays 0 and gives 0, the same as when only index 0 is true.
    /// A run through index 4 gives 10, and index 5 is never read.
    /// </summary>
    public void MiniGameLevelUpdate()
    {


        int TempLevel =0;

        for(int i = 0; i<5; i++)
        {
            if (FindFrom[i])
            {
                TempLevel = i;
            }
            else
            {
                break;
            }
        }

        switch(TempLevel)
        {
            case 0:
                MiniGameLevel = 0;
                break;
            case 1:
                MiniGameLevel = 2;
                break;
            case 2:
                MiniGameLevel = 5;
                break;
            case 3:
                MiniGameLevel = 8;
                break;
            case 4:
                MiniGameLevel = 10;
                break;
        }
    }
    /// <summary>
    /// Loads Obj_Data and Obj_Upgrade first, then the language's set: a font plus the
    /// FoodInformation, ShopData and LanguageText JSON. A missing asset makes Resources.Load return
    /// null, and the ToString call then throws.
    /// </summary>
    public void JsonDataPser()
    {
        var txt = Resources.Load("Obj_Data").ToString();
        cObj_DataList parsedata = JsonUtility.FromJson<cObj_DataList>(txt.Replace('"', '"'));


        txt = Resources.Load("Obj_Upgrade").ToString();
        cobj_UpgradeDataList parsedata2 = JsonUtility.FromJson<cobj_UpgradeDataList>(txt.Replace('"', '"'));


        // A stored 0 or a missing key means no language is chosen yet. The system language is then
        // mapped, with generic Chinese going to Traditional and any unlisted language to English,
        // and the choice is saved so later launches read it back.
        var TempLanguage = PlayerPrefs.GetInt("Language", 0);

        if(TempLanguage != 0)
        {
            CurrentLanguage = (eLanguage)TempLanguage;
        }
        else
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    CurrentLanguage = eLanguage.Korean;
                    break;

                case SystemLanguage.Japanese:
                    CurrentLanguage = eLanguage.Japanese;
                    break;
                case SystemLanguage.ChineseSimplified:
                    CurrentLanguage = eLanguage.ChineseSimplified;
                    break;

                case SystemLanguage.ChineseTraditional:
                    CurrentLanguage = eLanguage.ChineseTraditional;
                    break;
                case SystemLanguage.Chinese:
                    CurrentLanguage = eLanguage.ChineseTraditional;
                    break;

                case SystemLanguage.Spanish:
                    CurrentLanguage = eLanguage.Spanish;
                    break;
                case SystemLanguage.Vietnamese:
                    CurrentLanguage = eLanguage.Vietnamese;
                    break;
                case SystemLanguage.Thai:
                    CurrentLanguage = eLanguage.Thai;
                    break;

                default:
                    CurrentLanguage = eLanguage.English;
                    break;
            }

            PlayerPrefs.SetInt("Language", (int)CurrentLanguage);
        }


        cFood_DataList para_DataList;
        cShop_DataList para_ShopData;
        cLanguage_DataList para_TextData;
        // Korean and the default English branch load SDSwaggerTTF, and every other language loads
        // NotoMono-Regular. File names differ only by their language suffix, and ChineseSimplified
        // reads the files suffixed _Chinese.
        switch (CurrentLanguage)
        {
            case eLanguage.Korean:
                MyFont = Resources.Load("SDSwaggerTTF") as Font;
                txt = Resources.Load("FoodInformation_Korean").ToString();
                para_DataList = JsonUtility.FromJson<cFood_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("ShopData_Korean").ToString();
                para_ShopData = JsonUtility.FromJson<cShop_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("LanguageText_Korean").ToString();
                para_TextData = JsonUtility.FromJson<cLanguage_DataList>(txt.Replace('"', '"'));
                break;

            case eLanguage.Japanese:
                MyFont = Resources.Load("NotoMono-Regular") as Font;
                txt = Resources.Load("FoodInformation_Japanese").ToString();
                para_DataList = JsonUtility.FromJson<cFood_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("ShopData_Japanese").ToString();
                para_ShopData = JsonUtility.FromJson<cShop_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("LanguageText_Japanese").ToString();
                para_TextData = JsonUtility.FromJson<cLanguage_DataList>(txt.Replace('"', '"'));
                break;
            case eLanguage.ChineseSimplified:
                MyFont = Resources.Load("NotoMono-Regular") as Font;
                txt = Resources.Load("FoodInformation_Chinese").ToString();
                para_DataList = JsonUtility.FromJson<cFood_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("ShopData_Chinese").ToString();
                para_ShopData = JsonUtility.FromJson<cShop_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("LanguageText_Chinese").ToString();
                para_TextData = JsonUtility.FromJson<cLanguage_DataList>(txt.Replace('"', '"'));
                break;

            case eLanguage.ChineseTraditional:
                MyFont = Resources.Load("NotoMono-Regular") as Font;
                txt = Resources.Load("FoodInformation_ChineseTraditional").ToString();
                para_DataList = JsonUtility.FromJson<cFood_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("ShopData_ChineseTraditional").ToString();
                para_ShopData = JsonUtility.FromJson<cShop_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("LanguageText_ChineseTraditional").ToString();
                para_TextData = JsonUtility.FromJson<cLanguage_DataList>(txt.Replace('"', '"'));
                break;

            case eLanguage.Spanish:
                MyFont = Resources.Load("NotoMono-Regular") as Font;
                txt = Resources.Load("FoodInformation_Spanish").ToString();
                para_DataList = JsonUtility.FromJson<cFood_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("ShopData_Spanish").ToString();
                para_ShopData = JsonUtility.FromJson<cShop_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("LanguageText_Spanish").ToString();
                para_TextData = JsonUtility.FromJson<cLanguage_DataList>(txt.Replace('"', '"'));
                break;
            case eLanguage.Vietnamese:
                MyFont = Resources.Load("NotoMono-Regular") as Font;
                txt = Resources.Load("FoodInformation_Vietnamese").ToString();
                para_DataList = JsonUtility.FromJson<cFood_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("ShopData_Vietnamese").ToString();
                para_ShopData = JsonUtility.FromJson<cShop_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("LanguageText_Vietnamese").ToString();
                para_TextData = JsonUtility.FromJson<cLanguage_DataList>(txt.Replace('"', '"'));
                break;

            case eLanguage.Thai:
                MyFont = Resources.Load("NotoMono-Regular") as Font;
                txt = Resources.Load("FoodInformation_Thai").ToString();
                para_DataList = JsonUtility.FromJson<cFood_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("ShopData_Thai").ToString();
                para_ShopData = JsonUtility.FromJson<cShop_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("LanguageText_Thai").ToString();
                para_TextData = JsonUtility.FromJson<cLanguage_DataList>(txt.Replace('"', '"'));
                break;
            default:
                MyFont = Resources.Load("SDSwaggerTTF") as Font;
                txt = Resources.Load("FoodInformation_English").ToString();
                para_DataList = JsonUtility.FromJson<cFood_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("ShopData_English").ToString();
                para_ShopData = JsonUtility.FromJson<cShop_DataList>(txt.Replace('"', '"'));
                txt = Resources.Load("LanguageText_English").ToString();
                para_TextData = JsonUtility.FromJson<cLanguage_DataList>(txt.Replace('"', '"'));
                break;


        }


        // Records are keyed by their own ids, and the indexer assignments below keep the last
        // record when an id repeats instead of throwing.
        Dictionary<int, cObj_Data> para_CustomerDeta = new Dictionary<int, cObj_Data>();
        Dictionary<int, cObj_UpgradeData> para_CustomerUpgle = new Dictionary<int, cObj_UpgradeData>();

        FoodData = new Dictionary<int, cFood_Data>();
        ShopData = new Dictionary<int, cShop_Data>();
        TextData = new Dictionary<int, string>();

        for (int i = 0; i < parsedata.List.Count; i++)
        {
            para_CustomerDeta[parsedata.List[i].Obj_Id] = parsedata.List[i];
        }

        for (int i = 0; i < parsedata2.List.Count; i++)
        {
            para_CustomerUpgle[parsedata2.List[i].Obj_Id] = parsedata2.List[i];
        }

        // Food i gets the records with id i + 1, so FoodList order sets the food ids. Entries past
        // index 44 get none, which matches ids 1..45 in CurrentMapConverter(int). A missing id
        // throws KeyNotFoundException.
        for (int i = 0; i < FoodList.Count; i++)
        {
            if (i == 45)
                break;

            FoodList[i].GetComponent<FoodCtrl>().Data.Data = para_CustomerDeta[i + 1];
            FoodList[i].GetComponent<FoodCtrl>().Data.UpgleData = para_CustomerUpgle[i + 1];
        }

        for (int i = 0; i < para_DataList.List.Count; i++)
        {
            FoodData[para_DataList.List[i].ID] = para_DataList.List[i];
        }

        for (int i = 0; i < para_ShopData.List.Count; i++)
        {
            ShopData[para_ShopData.List[i].Upgrade_Id] = para_ShopData.List[i];
        }


        for (int i = 0; i < para_TextData.List.Count; i++)
        {
            TextData[para_TextData.List[i].ID] = para_TextData.List[i].Value;
        }
    }



    /// <summary>
    /// Map01..Map05 give 0..4 and any other map gives 5; CustomerMng uses the result to index
    /// FoodCurrentList and FestivalPrice.
    /// </summary>
    public int CurrentMapConverter()
    {

        switch (CurrentMap)
        {
            case eMap.Map01:
                return 0;
            case eMap.Map02:
                return 1;
            case eMap.Map03:
                return 2;
            case eMap.Map04:
                return 3;
            case eMap.Map05:
                return 4;
            default:
                return 5;
        }

    }
    /// <summary>
    /// Same mapping as above, but for the given map instead of CurrentMap.
    /// </summary>
    public int CurrentMapConverter(eMap Map)
    {

        switch (Map)
        {
            case eMap.Map01:
                return 0;
            case eMap.Map02:
                return 1;
            case eMap.Map03:
                return 2;
            case eMap.Map04:
                return 3;
            case eMap.Map05:
                return 4;
            default:
                return 5;
        }

    }

    /// <summary>
    /// Groups food ids by nine: 1-9 give 0, 10-18 give 1, 19-27 give 2, 28-36 give 3 and 37-45 give
    /// 4, so id 23 gives 2. Any other value, including 0, negatives and 46 and up, gives 5.
    /// </summary>
    public int CurrentMapConverter(int FoodId)
    {
        switch (FoodId)
        {

            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:

                return 0;
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
                return 1;
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
                return 2;

            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
                return 3;
            case 37:
            case 38:
            case 39:
            case 40:
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
                return 4;
            default:
                return 5;
        }
    }


}
