/*
 * Central controller for the home scene. It runs the timed events: harder customers, fights,
 * rewarded-ad gifts and automatic mixing. It also drives stage changes and endings, shows short
 * toast messages and dog reactions, and passes currency changes to the shared data and save
 * managers. Most game state lives in DataMng.Instance, so this class mainly flips its flags,
 * toggles scene objects and raises its own events so subscribers can refresh. Start launches the
 * long-running coroutines and keeps their IEnumerator handles in fields, which is how later calls
 * stop and restart them, and most timed coroutines wait in isEvent, isPiver or isMagnet until
 * popups, fights, fever or magnet have ended.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class EventMng : MonoBehaviour {

    // Singletone //
    private static EventMng _instance = null;

    /// <summary>
    /// Finds the scene's EventMng the first time it is requested and caches it. Unity's overloaded
    /// null test makes the search run again if the cached object was destroyed. Returns null when
    /// no EventMng exists in the scene.
    /// </summary>
    public static EventMng Instance
    {
        get
        {
            if(!_instance)
            {
                _instance = FindObjectOfType(typeof(EventMng)) as EventMng;
            }

            return _instance;
        }
    }
    // Singletone //
    //===========================================//

    public delegate void ClikEvent();
    /// <summary>
    /// Raised by buttonUp. Invoking an event with no subscribers throws, so listeners must be
    /// attached before any button calls buttonUp.
    /// </summary>
    public event ClikEvent ButtonClickEvent;

    //===========================================//

    public delegate void DifficultOnEvent();
    /// <summary>
    /// Raised first in DifficultOff so subscribers can leave the hard-customer state.
    /// </summary>
    public event DifficultOnEvent DifficultEventOff;

    //===========================================//

    public delegate void UiChange();
    /// <summary>
    /// Raised after every money or diamond change and by Uichange, so subscribers can refresh their
    /// UI.
    /// </summary>
    public event UiChange UiChangeEvent;

    //===========================================//

    public event UiChange UpgradeDataInitEvent;

    //===========================================//

    public event UiChange UiAllChange;

    //===========================================//
    //===========================================//
    //===========================================//
    
    public Text MoneyUpText;
    public Text FoodCountText;
    /// <summary>
    /// Shared five-second wait, reused by the timed coroutines after their event checks. It is
    /// created in Start after those coroutines are started, but each of them first waits 60 or 120
    /// seconds, so it exists before any of them reaches it.
    /// </summary>
    private WaitForSeconds mDelray;
    /// <summary>
    /// Handle of whichever dog reaction ran last, shared by DogProd and DogAngryProd so that
    /// starting one cancels the other. It is null only until the first reaction.
    /// </summary>
    private IEnumerator mDogProd = null;

    // Dog //
    public GameObject Dog;
    public GameObject DogHappy;
    public GameObject DogAngry;
    public GameObject DogIdle;
    public Image Dog_Orig;
    public Sprite Dog_IdleImage;
    public Sprite Dog_AngryImage;
    // Dog //

    // BackgraundImage //

    public GameObject Profill_Image;
    public GameObject Fight_Image;
    public GameObject FoodRoom_Image;

    /// <summary>
    /// Indexed 0 to 5 in the same order as the map cases in FromBackGroundPath. Only element 0 of
    /// BackGroundModel is ever assigned here.
    /// </summary>
    public Sprite[] BackGroundImage;
    public SpriteRenderer[] BackGroundModel;

    public MovieCtrl MovieController;

    public Sprite[] EndingImageList;
    public GameObject EndingObj;
    public Image EndingImage;
    public Text EndingText;

    public GameObject HandleAnimation;

    /// <summary>
    /// World positions where the diamond purchase rewards spawn their pickup effect.
    /// </summary>
    public Transform Dia_100;
    public Transform Dia_200;
    public Transform Dia_500;

    // BackgraundImage //

    public GameObject QuitView;
    public GameObject Angry;

    public GameObject ScreenShotText;
    public GameObject MovieFailureText;
    public GameObject FestivalFailureText;
    public GameObject FoodOverText;
    public GameObject EmptyBlender;
    public GameObject BuyFailureText_Truck;
    public GameObject BuyFailureText_Food;
    public GameObject BuyFailureText_Shop;
    public GameObject BuyFailureText_Home;
    public GameObject Food_Jameson_Text;
    public GameObject Shop_Jameson_Text;


    /// <summary>
    /// Set while an ending fades in or out and cleared in the fade's completion callback, so a
    /// second Ending or EndingEnd call during the fade is ignored.
    /// </summary>
    public bool mIsEnding = false;
    public bool IsGranfaterOn = false;

    /// <summary>
    /// Handles of the difficulty and fight timers. They are kept so TestDifficult, DifficulLoad,
    /// TestFight and DifficultOff can stop the running instance, and so the restart methods can
    /// replace it with a fresh one.
    /// </summary>
    private IEnumerator testDifficul;
    private IEnumerator testFight;
    /// <summary>
    /// Holds the current step of the Movie, MovieDog and MovieMagnet rotation. Each start method
    /// overwrites it, and the touch handlers stop it so the 30-second timeout cannot hide a gift
    /// the player has already touched.
    /// </summary>
    private IEnumerator MovieUpdate;
    private IEnumerator CustomerAngryProdStart;

    /// <summary>
    /// True while CustomerAngryProd runs, so CustomerAngry only calls StopCoroutine when a
    /// coroutine actually exists.
    /// </summary>
    private bool mIsCustomerAngry = false;
    
    public GameObject Granfartehr;
    public GameObject Festival;

    private IEnumerator mGranfartehr = null;
    private IEnumerator mFestival = null;

    /// <summary>
    /// True while the 600-second cooldown runs, which tells GranfartehrCoolTimeStart to stop that
    /// timer before starting a new one.
    /// </summary>
    private bool mIsGranfarehr = false;

    /// <summary>
    /// Tweens of the floating money text. They are killed at the start of each MoneyUpTextChange so
    /// a new amount does not race an old animation.
    /// </summary>
    private Tween mTextMove;
    private Tween mTextFade;

    public Sprite[] FromImageList;
    public Sprite[] FromChoiseImageList;
    public Image[] FromImageObj;

    public MagnetCtrl Magnet;

    public List<GameObject> PanList;

    public List<Sprite> PanImageList;

    public SpriteRenderer CurrentPan;

    /// <summary>
    /// While this is true, every TostMesseage method returns without showing anything. This file
    /// sets it true when a toast appears and sets it false only in Start.
    /// </summary>
    public bool IsText = false;

    public List<FromButtonCtrl> FromCtrl;

    public GameObject Tutorial;

    public List<GameObject> MenuList;

    /// <summary>
    /// IsMenu tells whether the next slide opens (true) or closes the menu. IsMenuActiveOn blocks
    /// new presses until the running chain of tweens has finished.
    /// </summary>
    private bool IsMenu = true;
    private bool IsMenuActiveOn = true;

    public Sprite[] MenuImageList;
    public Image MenuImage;

    public GameObject Memorial;

    /// <summary>
    /// IsMemorial blocks ActiveMemorial during its two-second fade. IsMemorialEnding records that
    /// the open ending came from Ending(int), so EndingEnd takes the simpler closing path.
    /// </summary>
    private bool IsMemorial = false;
    private bool IsMemorialEnding = false;

    /// <summary>
    /// Fades the screen in over one second, then starts the difficulty, fight, ad-gift and auto-mix
    /// coroutines. The first three keep their handles in fields so they can be stopped later.
    /// AutoPop runs for the object's whole lifetime.
    /// </summary>
    void Start ()
    {
        DataMng.Instance.FadeImg.SetActive(true);
        // The fade image is switched off once it is transparent, so it no longer covers the
        // screen.
        DataMng.Instance.FadeImg.GetComponent<Image>().DOFade(0f, 1f).OnComplete(() =>
        {
            DataMng.Instance.FadeImg.SetActive(false);
        });

        //===============================//
        //코루틴 함수를 담을 변수에 코루틴 저장
        testDifficul = DifficultCustomer();
        testFight = Fight();

        //코루틴 함수를 변수에 담아 실행
        StartCoroutine(testDifficul);
        StartCoroutine(testFight);
        MovieStart();
        StartCoroutine(AutoPop());

        //=========================//
        mDelray = new WaitForSeconds(5);

        // Syncs the pan shop buttons and the displayed pan with the saved ownership and selection.
        Dia_Pan_Load();

        mIsEnding = false;
        IsText = false;

        IsMemorial = false;
        IsMemorialEnding = false;
	}

    void Update()
    {
        // Unity reports the Android back button as Escape as well, so either one opens the quit
        // confirmation.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            QuitView.SetActive(true);
        }
    }

    /// <summary>
    /// Makes customers harder at once instead of waiting for the timer, but only under the same
    /// Home-mode, food-present and blender-owned conditions. The timer then stays stopped until
    /// DifficultOff restarts it.
    /// </summary>
    public void TestDifficult()
    {
        if (DataMng.Instance.CurrentGameMode == eGameMode.Home && FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()].Count > 0 && DataMng.Instance.BlenderHave[DataMng.Instance.CurrentMapConverter()])
        {
            StopCoroutine(testDifficul);

            DataMng.Instance.IsDifficult = true;
        }
    }

    /// <summary>
    /// Opens a fight at once when no hard customer, festival or fight is active, and stops the
    /// two-minute timer. FightEnd restarts that timer.
    /// </summary>
    public void TestFight()
    {
        if (!DataMng.Instance.IsDifficult && !Instance.IsGranfaterOn && !DataMng.Instance.FightOn)
        {
            StopCoroutine(testFight);

            DataMng.Instance.FightOn = true;
            DataMng.Instance.Fight.SetActive(true);
        }
    }

    public void TestNextStage()
    {
        NextStage();
    }

    /// <summary>
    /// Steps the found-food counter up by one and shows its popup. At 63 the method does nothing,
    /// so the counter never goes past 63.
    /// </summary>
    public void TestNextPopUp()
    {
        if (DataMng.Instance.FindFoodNumber == 63)
            return;

        DataMng.Instance.FindFoodNumber++;

        PopUp(DataMng.Instance.FindFoodNumber);
    }

    /// <summary>
    /// Adds ten million to both currencies. Each of the two calls raises UiChangeEvent and saves.
    /// </summary>
    public void TestMoneyUp()
    {
        MoneyChange(10000000);
        DiaChange(10000000);
    }

    //=========================================//

    public void DifficulLoad()
    {
        // Sets the hard-customer state without any checks and stops the timer, unlike
        // TestDifficult, which first checks the home conditions.
        StopCoroutine(testDifficul);

        DataMng.Instance.IsDifficult = true;
    }

    //=========================================//

    IEnumerator DifficultCustomer() // 난이도 업
    {
        // Each round waits 60 seconds, then waits for events to clear, then five more seconds.
        // Customers turn hard if the player is in Home mode on a map other than Max, has food for
        // that map, owns its blender and Granfartehr is hidden. After that the loop ends, and only
        // DifficultOff starts a new one.
        while (true)
        {                
            yield return new WaitForSeconds(60); //1분 단위로 진행

            yield return isEvent();

            yield return mDelray;

            if (DataMng.Instance.CurrentGameMode == eGameMode.Home && FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()].Count > 0 && DataMng.Instance.BlenderHave[DataMng.Instance.CurrentMapConverter()] && !Granfartehr.activeSelf && DataMng.Instance.CurrentMap != eMap.Max)
            {
                DataMng.Instance.IsDifficult = true;

                break;
            }
                
        }
    }

    //=========================================//

    IEnumerator Fight()
    {
        // Each round waits 120 seconds, then for events, fever and magnet to end, then five
        // seconds. Once the player is in Home mode with at least 1000 money, the loop ends. A
        // fight starts only if no hard customer, festival or fight is active. Either way,
        // FightStart or FightEnd is needed for another round.
        while (true)
        {
            yield return new WaitForSeconds(120);

            yield return isEvent();

            yield return isPiver();

            yield return isMagnet();

            yield return mDelray;

            if(DataMng.Instance.CurrentGameMode == eGameMode.Home && DataMng.Instance.Money >= 1000)
            {
                if (!DataMng.Instance.IsDifficult && !Instance.IsGranfaterOn && !DataMng.Instance.FightOn)
                {
                    // Events are checked again because a popup may have opened during the earlier
                    // waits.
                    yield return isEvent();

                    DataMng.Instance.FightOn = true;
                    DataMng.Instance.Fight.SetActive(true);
                }

                break;
            }
        }
    }

    //=========================================//

    IEnumerator Movie()
    {
        // The first phase retries every 120 seconds, after fever ends plus five seconds, until an
        // ad is ready and the player is in Home mode; it then shows the Movie gift. The second
        // phase counts 30 seconds. If the gift is not touched in that time, it is hidden, its
        // button is re-enabled and the rotation moves on to MovieDog.
        float CurrentTime = 0.0f;
        float EndTime = 30.0f;

        while(true)
        {
            yield return new WaitForSeconds(120);
            
            yield return isPiver();

            yield return mDelray;

            if(UnityAdsMng.instance.ShowMovieChek())
            {
                if (DataMng.Instance.CurrentGameMode == eGameMode.Home)
                {
                    DataMng.Instance.Movie.SetActive(true);
                    SoundMng.Instance.Play_Gift();
                    break;
                }
            }
        }
        while (true)
        {
            // Time.deltaTime is added once per frame, so 30 means 30 seconds of scaled game time,
            // about 1800 frames at 60 fps.
            CurrentTime += Time.deltaTime;

            if (CurrentTime >= EndTime)
            {
                DataMng.Instance.Movie.SetActive(false);
                DataMng.Instance.Movie.GetComponent<MoviePaticleCtrl>().ActiveButton();
                // Stops the coroutine stored in MovieUpdate before MovieDogStart overwrites that
                // field with the next step.
                StopCoroutine(MovieUpdate);
                MovieDogStart();
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Runs the same two phases as Movie for the dog gift, with the extra requirement that the map
    /// is not Max. Its timeout hands over to MovieMagnet.
    /// </summary>
    IEnumerator MovieDog()
    {
        float CurrentTime = 0.0f;
        float EndTime = 30.0f;

        while (true)
        {
            yield return new WaitForSeconds(120);

            yield return isPiver();

            yield return mDelray;

            if (UnityAdsMng.instance.ShowMovieChek())
            {
                if (DataMng.Instance.CurrentGameMode == eGameMode.Home && DataMng.Instance.CurrentMap != eMap.Max)
                {
                    DataMng.Instance.MovieDog.SetActive(true);
                    SoundMng.Instance.Play_Gift();
                    break;
                }
            }
        }
        while (true)
        {
            CurrentTime += Time.deltaTime;

            if (CurrentTime >= EndTime)
            {
                DataMng.Instance.MovieDog.SetActive(false);
                DataMng.Instance.MovieDog.GetComponent<MoviePaticleCtrl>().ActiveButton();
                StopCoroutine(MovieUpdate);
                MovieMagnetStart();
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Runs the same two phases for the magnet gift. Its timeout returns the rotation to Movie,
    /// which closes the three-step cycle.
    /// </summary>
    IEnumerator MovieMagnet()
    {
        float CurrentTime = 0.0f;
        float EndTime = 30.0f;

        while (true)
        {
            yield return new WaitForSeconds(120);

            yield return isPiver();

            yield return mDelray;

            if (UnityAdsMng.instance.ShowMovieChek())
            {
                if (DataMng.Instance.CurrentGameMode == eGameMode.Home)
                {
                    DataMng.Instance.MovieMagnet.SetActive(true);
                    SoundMng.Instance.Play_Gift();
                    break;
                }
            }
        }
        while (true)
        {
            CurrentTime += Time.deltaTime;

            if (CurrentTime >= EndTime)
            {
                DataMng.Instance.MovieMagnet.SetActive(false);
                DataMng.Instance.MovieMagnet.GetComponent<MoviePaticleCtrl>().ActiveButton();
                StopCoroutine(MovieUpdate);
                MovieStart();
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Shows or hides the parent of the menu toggle image, and with it the whole menu button.
    /// </summary>
    public void MenuImage_Active(bool Value)
    {
        MenuImage.transform.parent.gameObject.SetActive(Value);
    }

    /// <summary>
    /// Opening grows items 0 to 3 one after another; closing shrinks them from 3 down to 0. Each
    /// step takes 0.1 seconds, so a full slide takes 0.4 seconds, and presses are re-enabled only
    /// in the last callback.
    /// </summary>
    public void Menu_Slide_Button()
    {
        if (!IsMenuActiveOn)
            return;

        IsMenuActiveOn = false;

        if (IsMenu)
        {
            MenuImage.sprite = MenuImageList[1];

            MenuList[0].transform.parent.gameObject.SetActive(true);
            MenuList[0].transform.DOScaleY(1.0f, 0.1f).OnComplete(() =>
            {
                MenuList[1].transform.DOScaleY(1.0f, 0.1f).OnComplete(() =>
                {
                    MenuList[2].transform.DOScaleY(1.0f, 0.1f).OnComplete(() =>
                    {
                        MenuList[3].transform.DOScaleY(1.0f, 0.1f).OnComplete(() =>
                        {
                            IsMenuActiveOn = true;
                        });
                    });
                });
            });
        }
        else
        {
            MenuList[3].transform.DOScaleY(0f, 0.1f).OnComplete(() =>
            {
                MenuList[2].transform.DOScaleY(0f, 0.1f).OnComplete(() =>
                {
                    MenuList[1].transform.DOScaleY(0f, 0.1f).OnComplete(() =>
                    {
                        MenuList[0].transform.DOScaleY(0f, 0.1f).OnComplete(() =>
                        {
                            IsMenuActiveOn = true;
                            MenuList[0].transform.parent.gameObject.SetActive(false);
                            MenuImage.sprite = MenuImageList[0];
                        });
                    });
                });
            });
        }

        // The direction flips right away, before the tweens finish, so the next accepted press
        // reverses this one.
        IsMenu = !IsMenu;
    }

    /// <summary>
    /// Each of these three start methods puts a new rotation step into MovieUpdate and starts it
    /// without stopping the old one. The callers here call them only after the previous step was
    /// stopped or has ended.
    /// </summary>
    public void MovieStart()
    {
        MovieUpdate = Movie();
        StartCoroutine(MovieUpdate);
    }

    public void MovieDogStart()
    {
        MovieUpdate = MovieDog();
        StartCoroutine(MovieUpdate);
    }

    public void MovieMagnetStart()
    {
        MovieUpdate = MovieMagnet();
        StartCoroutine(MovieUpdate);
    }

    /// <summary>
    /// Creates a fresh Fight coroutine, because an IEnumerator that has finished cannot be run
    /// again.
    /// </summary>
    public void FightStart()
    {
        testFight = Fight();

        StartCoroutine(testFight);
    }

    /// <summary>
    /// Closes the fight, clears its flag and restarts the two-minute fight timer.
    /// </summary>
    public void FightEnd()
    {
        DataMng.Instance.Fight.SetActive(false);
        DataMng.Instance.FightOn = false;

        FightStart();
    }

    //=========================================//

    IEnumerator isPiver()
    {
        // Yields one frame at a time until the fever flag clears. If fever is already off, it
        // returns immediately.
        while (true)
        {
            if (!DataMng.Instance.FiverOn)
                break;

            yield return null;
        }
    }

    //=========================================//

    public IEnumerator isEvent()
    {
        // Holds the caller until no fight, festival, popup, movie popup, food info popup,
        // Granfartehr, Memorial or ending object is active, checking once per frame.
        while (true)
        {
            if (!DataMng.Instance.FightOn && !DataMng.Instance.IsFestival && !DataMng.Instance.PopUp.activeSelf && !DataMng.Instance.MoviePopUp.activeSelf && !DataMng.Instance.FoodInfoPopUp.activeSelf && !DataMng.Instance.IsFestival && !Granfartehr.activeSelf && !Memorial.activeSelf && !EndingObj.activeSelf)
                break;

            yield return null;
        }
    }

    /// <summary>
    /// Like isPiver, but waits for the magnet flag to clear.
    /// </summary>
    public IEnumerator isMagnet()
    {
        while (true)
        {
            if (!DataMng.Instance.IsMagnet)
                break;

            yield return null;
        }
    }

    //=========================================//

    public void DifficultOff()
    {
        // Both events must have subscribers. Otherwise the call throws before the 60-second
        // difficulty cycle is restarted from zero.
        DifficultEventOff(); //손님 난이도 이벤트 끄기

        UiChangeEvent();

        StopCoroutine(testDifficul); // 코루틴 스탑

        testDifficul = DifficultCustomer(); // 코루틴 다시 저장

        StartCoroutine(testDifficul); // 코루틴 실행
    }

    //=========================================//

    public void buttonUp()
    {
        // Forwards a button release to every ButtonClickEvent subscriber.
        ButtonClickEvent();
    }

    //=========================================//


    public void NextStage()
    {
        // Returns at once on Max. If FindFrom is false at the index after the current one, the
        // ending plays. CurrentMap is then raised by 9 while FromActive, the FindFrom flag, the
        // customer mood, the food pop and the sprite hiding run, so all of them act on the shifted
        // map. It is lowered by 9 again afterwards, so the current map is unchanged when the
        // method returns.
        if (DataMng.Instance.CurrentMap == eMap.Max)
            return;

        if(!DataMng.Instance.FindFrom[DataMng.Instance.CurrentMapConverter() + 1])
        {
            Ending();
        }

        DataMng.Instance.CurrentMap += 9;

        FromActive(DataMng.Instance.CurrentMap); //From 활성화 하는 함수

        DataMng.Instance.FindFrom[DataMng.Instance.CurrentMapConverter()] = true;

        // Index 5 is skipped, so no customer mood is set for that map.
        if(DataMng.Instance.CurrentMapConverter() != 5)
            DataMng.Instance.CustomerState[DataMng.Instance.CurrentMapConverter()] = eCustomerState.Sad;

        FoodMng.Instance.pop();

        FoodMng.Instance.SpriteActive(false);

        DataMng.Instance.CurrentMap -= 9;

        FoodSizeTextChange();

        DataMng.Instance.MiniGameLevelUpdate();

        // The first-stage achievement is posted only once. The flag is also written to PlayerPrefs
        // so it persists after a restart.
        if(DataMng.Instance.Achievement_FristNextStage == false)
        {
            //업적받기
            SocialMng.instance.PostAchievements("CggIjsuh1AgQAhAG");
            DataMng.Instance.Achievement_FristNextStage = true;
            PlayerPrefs.SetInt("FristNextStage", 1);
            //업적받기
        }

        SaveLoadMng.Instance.Save();
    }

    //=========================================//

    public void ChangeStage(eMap Stage)
    {
        // Hides the food sprites while the old map is still current, switches the map, shows the
        // sprites again, refreshes the background and stage icons, then saves.
        FoodMng.Instance.SpriteActive(false);

        DataMng.Instance.CurrentMap = Stage;

        FoodMng.Instance.SpriteActive(true);

        FromBackGroundPath();

        SaveLoadMng.Instance.Save();
    }

    //========================================//

    public void FromBackGroundPath()
    {
        // Maps each map value to a slot from 0 to 5. For example, Map03 puts BackGroundImage[2] on
        // the scene background and highlights stage icon 2. Any other value leaves both unchanged.
        switch (DataMng.Instance.CurrentMap)
        {
            case eMap.Map01:
                BackGroundModel[0].sprite = BackGroundImage[0];
                FromImagePath(0);
                break;
            case eMap.Map02:
                BackGroundModel[0].sprite = BackGroundImage[1];
                FromImagePath(1);
                break;
            case eMap.Map03:
                BackGroundModel[0].sprite = BackGroundImage[2];
                FromImagePath(2);
                break;
            case eMap.Map04:
                BackGroundModel[0].sprite = BackGroundImage[3];
                FromImagePath(3);
                break;
            case eMap.Map05:
                BackGroundModel[0].sprite = BackGroundImage[4];
                FromImagePath(4);
                break;
            case eMap.Max:
                BackGroundModel[0].sprite = BackGroundImage[5];
                FromImagePath(5);
                break;
        }
    }

    ///////////////////////////////////////////////////////////

    public void FromImagePath(int FromNumber)
    {
        // Gives icon FromNumber its chosen sprite and every other icon its plain sprite. With 2,
        // icon 2 gets FromChoiseImageList[2] and icons 0, 1, 3, 4 and 5 get their FromImageList
        // sprites. A value outside 0 to 5 leaves every icon plain, and all three arrays need six
        // entries.
        for (int i = 0; i < 6; i++)
        {
            if(i == FromNumber)
            {
                FromImageObj[i].sprite = FromChoiseImageList[i];
            }
            else
            {
                FromImageObj[i].sprite = FromImageList[i];
            }
        }
    }

    ///////////////////////////////////////////////////////////

    public void ChangeMixer(eMap Stage)
    {
        // Hides all five blenders, then shows only the one for the stage. Map01 always sets the
        // flavor. Map02 to Map05 show the original sprite and set the flavor only when BlenderHave
        // is true; otherwise they show Blender_PointImage and keep the previous flavor. Max leaves
        // all five hidden.
        DataMng.Instance.BlenderData[0].Blender.SetActive(false);
        DataMng.Instance.BlenderData[1].Blender.SetActive(false);
        DataMng.Instance.BlenderData[2].Blender.SetActive(false);
        DataMng.Instance.BlenderData[3].Blender.SetActive(false);
        DataMng.Instance.BlenderData[4].Blender.SetActive(false);

        switch (Stage)
        {
            case eMap.Map01:
                DataMng.Instance.BlenderData[0].Blender.SetActive(true);
                DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[0].Blender_FlavorImage;
                break;
            case eMap.Map02:
                DataMng.Instance.BlenderData[1].Blender.SetActive(true);

                if (DataMng.Instance.BlenderHave[1])
                {
                    DataMng.Instance.BlenderData[1].Blender_Image.sprite = DataMng.Instance.BlenderData[1].Blender_OrignalImage;
                    DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[1].Blender_FlavorImage;
                }
                else
                {
                    DataMng.Instance.BlenderData[1].Blender_Image.sprite = DataMng.Instance.BlenderData[1].Blender_PointImage;
                }
                break;
            case eMap.Map03:
                DataMng.Instance.BlenderData[2].Blender.SetActive(true);

                if (DataMng.Instance.BlenderHave[2])
                {
                    DataMng.Instance.BlenderData[2].Blender_Image.sprite = DataMng.Instance.BlenderData[2].Blender_OrignalImage;
                    DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[2].Blender_FlavorImage;
                }
                else
                {
                    DataMng.Instance.BlenderData[2].Blender_Image.sprite = DataMng.Instance.BlenderData[2].Blender_PointImage;
                }
                break;
            case eMap.Map04:
                DataMng.Instance.BlenderData[3].Blender.SetActive(true);

                if (DataMng.Instance.BlenderHave[3])
                {
                    DataMng.Instance.BlenderData[3].Blender_Image.sprite = DataMng.Instance.BlenderData[3].Blender_OrignalImage;
                    DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[3].Blender_FlavorImage;
                }
                else
                {
                    DataMng.Instance.BlenderData[3].Blender_Image.sprite = DataMng.Instance.BlenderData[3].Blender_PointImage;
                }
                break;
            case eMap.Map05:
                DataMng.Instance.BlenderData[4].Blender.SetActive(true);

                if (DataMng.Instance.BlenderHave[4])
                {
                    DataMng.Instance.BlenderData[4].Blender_Image.sprite = DataMng.Instance.BlenderData[4].Blender_OrignalImage;
                    DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[4].Blender_FlavorImage;
                }
                else
                {
                    DataMng.Instance.BlenderData[4].Blender_Image.sprite = DataMng.Instance.BlenderData[4].Blender_PointImage;
                }
                break;
            case eMap.Max:
                DataMng.Instance.BlenderData[0].Blender.SetActive(false);
                DataMng.Instance.BlenderData[1].Blender.SetActive(false);
                DataMng.Instance.BlenderData[2].Blender.SetActive(false);
                DataMng.Instance.BlenderData[3].Blender.SetActive(false);
                DataMng.Instance.BlenderData[4].Blender.SetActive(false);
                break;
        }
    }

    //=========================================//
    //// 튜토리얼 진행을 위한 함수 ////
    public void HomeObjecktActive(bool isTrue)
    {
        // Shows or hides the food, customer and fire objects together, and always sets the dog to
        // the opposite state.
        FoodMng.Instance.SpriteActive(isTrue);
        DataMng.Instance.Customer.GetComponent<CustomerMng>().SpriteActive(isTrue);
        DataMng.Instance.HomeBackround_Fire.SetActive(isTrue);

        if (isTrue)
        {
            DogActive(false);
        }
        else
        {
            DogActive(true);
        }
    }
    //// 튜토리얼 진행을 위한 함수 ////
    //=========================================//

    public void DifficultTalkActive(bool IsTrue)
    {
        // Switches the three parts of the customer's speech display on or off together.
        DataMng.Instance.CustomerTalk.GetComponent<Image>().enabled = IsTrue;
        DataMng.Instance.CustomerTalk2.enabled = IsTrue;
        DataMng.Instance.CustomerTalk3.GetComponent<Image>().enabled = IsTrue;
    }

    //=========================================//

    public void UiAllChangeStart()
    {
        UiAllChange();
    }

    //=========================================// 

    public void OptionPopUpOn()
    {
        SoundMng.Instance.Play_UI_PopUp();
        DataMng.Instance.OptionPopUp.SetActive(true);
    }

    public void OptionPopUpOff()
    {
        DataMng.Instance.OptionPopUp.SetActive(false);
    }

    //=========================================//

    public void FromColorChange()
    {
        // Asks every stage button in FromCtrl to recompute its own color.
        for(int i = 0; i < FromCtrl.Count; i++)
        {
            FromCtrl[i].ColorChange();
        }
    }

    //=========================================//

    public void PopUp(int FoodNumber)
    {
        // Food numbers index FoodData directly, but FoodList is read one lower, so number 3 shows
        // FoodList[2]'s image with FoodData[3]'s name and story. The number also becomes
        // FindFoodNumber and is posted as a leaderboard score. The food achievement is posted
        // once, at the first popup numbered 3 or higher.
        DataMng.Instance.PopUp.SetActive(true);
        DataMng.Instance.PopUp.GetComponent<PopUpCtrl>().PopUpUpdate(
            DataMng.Instance.FoodList[FoodNumber - 1].GetComponent<FoodCtrl>().Data.mFoodimg,
            DataMng.Instance.FoodData[FoodNumber].Name,
            DataMng.Instance.FoodData[FoodNumber].Story
        );
        DataMng.Instance.FindFoodNumber = FoodNumber;

        //리더보드
        SocialMng.instance.PostScorePopular(FoodNumber);
        //리더보드

        if (DataMng.Instance.Achievement_TreeFood == false)
        {
            if (FoodNumber >= 3)
            {
                //업적받기
                SocialMng.instance.PostAchievements("CggIjsuh1AgQAhAD");
                DataMng.Instance.Achievement_TreeFood = true;
                PlayerPrefs.SetInt("TreeFood", 1);
                //업적받기
            }
        }

        SaveLoadMng.Instance.Save();
    }

    public void PopUpEnd()
    {
        DataMng.Instance.PopUp.SetActive(false);
    }

    //=========================================//

    public void TruckUpgradeDataInitEvent()
    {
        // Raises UpgradeDataInitEvent for its subscribers, then saves what they changed.
        UpgradeDataInitEvent();

        SaveLoadMng.Instance.Save();
    }

    //=========================================//
    public void FromActive(eMap CurrentMap)
    {
        // Turns the matching stage button, one of FromList[0] to FromList[5], plain white. Any
        // other map value changes nothing.
        switch (CurrentMap)
        {
            case eMap.Map01:
                DataMng.Instance.FromList[0].GetComponent<Image>().color = Color.white;
                break;

            case eMap.Map02:
                DataMng.Instance.FromList[1].GetComponent<Image>().color = Color.white;
                break;

            case eMap.Map03:
                DataMng.Instance.FromList[2].GetComponent<Image>().color = Color.white;
                break;

            case eMap.Map04:
                DataMng.Instance.FromList[3].GetComponent<Image>().color = Color.white;
                break;

            case eMap.Map05:
                DataMng.Instance.FromList[4].GetComponent<Image>().color = Color.white;
                break;

            case eMap.Max:
                DataMng.Instance.FromList[5].GetComponent<Image>().color = Color.white;
                break;
        }
    }

    //=========================================//

    public void MoneyChange(int Value)
    {
        // Adds a signed amount, so spending passes a negative value and callers compare the price
        // first, as Dia_Pan_Buy does. Every change raises UiChangeEvent and saves.
        DataMng.Instance.Money += Value;

        UiChangeEvent();

        SaveLoadMng.Instance.Save();
    }

    /// <summary>
    /// Works like MoneyChange, but for diamonds.
    /// </summary>
    public void DiaChange(int Value)
    {
        DataMng.Instance.Dia += Value;

        UiChangeEvent();

        SaveLoadMng.Instance.Save();
    }

    public void Uichange()
    {
        UiChangeEvent();
    }

    //==========================================//

    public void MoneyUpTextChange(int Price, Vector3 Pos)
    {
        // Shows "+ Price" in opaque black, then raises it 0.5 units while fading it out, both over
        // half of CustomerTime. With a CustomerTime of 2, the text rises and fades in one second.
        // When the fade completes, the text moves back to Pos and is hidden.
        mTextMove.Kill();
        mTextFade.Kill();
        Vector3 FristPos = Pos;
        MoneyUpText.enabled = true;
        MoneyUpText.gameObject.GetComponent<Text>().color = new Color(0, 0, 0, 1);
        MoneyUpText.text = "+ " + Price;
        mTextMove = MoneyUpText.gameObject.transform.DOMoveY(MoneyUpText.gameObject.transform.position.y + 0.5f, DataMng.Instance.CustomerTime * 0.5f);
        mTextFade = MoneyUpText.GetComponent<Text>().DOFade(0, DataMng.Instance.CustomerTime * 0.5f).OnComplete(() =>
        {
            MoneyUpText.gameObject.transform.position = FristPos;

            MoneyUpText.enabled = false;
        });
    }

    //==========================================//

    public void FoodSizeTextChange()
    {
        // Shows the current map's food count over its maximum, for example 10/10. The text is red
        // once the count reaches the maximum and black below it.
        int index = DataMng.Instance.CurrentMapConverter();

        int CurrentSize = FoodMng.Instance.CurrentFoodSize[index];
        int MaxSize = DataMng.Instance.FoodCreatSize[index];

        FoodCountText.text = CurrentSize.ToString() + "/" + MaxSize.ToString();

        if(CurrentSize >= MaxSize)
            FoodCountText.color = new Color(1, 0, 0);
        else
            FoodCountText.color = new Color(0, 0, 0);
    }

    //==========================================//

    public bool FoodSizeOver()
    {
        // Returns true once the map's food count reaches its maximum. When full, it may also offer
        // Granfartehr, but only if the offer is available, no festival, hard customer, fight or
        // popup is active, and money covers this map's FestivalPrice. The result is true either
        // way.
        int index = DataMng.Instance.CurrentMapConverter();

        int CurrentSize = FoodMng.Instance.CurrentFoodSize[index];
        int MaxSize = DataMng.Instance.FoodCreatSize[index];

        if (CurrentSize >= MaxSize)
        {
            if (DataMng.Instance.IsGranfartehr && !DataMng.Instance.IsFestival && DataMng.Instance.Money >= DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()] && !DataMng.Instance.IsDifficult && !DataMng.Instance.FightOn && !DataMng.Instance.PopUp.activeSelf && !DataMng.Instance.MoviePopUp.activeSelf && !DataMng.Instance.FoodInfoPopUp.activeSelf)
            {
                GranfaterActive();
            }
                return true;
        }else
            return false;
    }

    //==========================================//

    public bool AutoFoodSizeOver()
    {
        // Runs the same fullness test without side effects; AutoPop uses it.
        int index = DataMng.Instance.CurrentMapConverter();

        int CurrentSize = FoodMng.Instance.CurrentFoodSize[index];
        int MaxSize = DataMng.Instance.FoodCreatSize[index];

        if (CurrentSize >= MaxSize)
            return true;
        else
            return false;
    }

    //======================================//

    public void GranfaterActive()
    {
        // While isDifficultImage is set, this only shows the festival failure toast. Otherwise it
        // starts the reveal, and further calls do nothing while IsGranfaterOn stays true.
        if (!DataMng.Instance.isDifficultImage)
        {
            if (!IsGranfaterOn)
            {
                StartCoroutine(GranfaterActiveStart());

                IsGranfaterOn = true;
            }
        }
        else
        {
            TostMesseage_FestivalFailure();
            return;
        }
        
    }

    /// <summary>
    /// Waits until no other event is showing, then opens Granfartehr and Festival. It also clears
    /// DataMng's IsGranfartehr, so FoodSizeOver stops offering the event until the cooldown sets
    /// the flag again.
    /// </summary>
    IEnumerator GranfaterActiveStart()
    {
        yield return isEvent();

        Granfartehr.SetActive(true);
        Festival.SetActive(true);
        DataMng.Instance.IsGranfartehr = false;
    }

    /// <summary>
    /// Keeps the offer unavailable for 600 seconds, which is ten minutes, then makes it available
    /// again.
    /// </summary>
    IEnumerator GranfartehrCoolTime()
    {
        DataMng.Instance.IsGranfartehr = false;
        mIsGranfarehr = true;
        yield return new WaitForSeconds(600);

        DataMng.Instance.IsGranfartehr = true;
        mIsGranfarehr = false;
    }

    /// <summary>
    /// Restarts the cooldown from zero. A running timer is stopped first, so two timers cannot both
    /// flip the flag.
    /// </summary>
    public void GranfartehrCoolTimeStart()
    {
        if (mIsGranfarehr)
        {
            StopCoroutine(mGranfartehr);

            mGranfartehr = GranfartehrCoolTime();
            StartCoroutine(mGranfartehr);
        }
        else
        {
            mGranfartehr = GranfartehrCoolTime();
            StartCoroutine(mGranfartehr);
        }
    }

    //========================================//

    public void MovieBoxTouchDown()
    {
        // Opens the confirmation for the Movie gift and stops the rotation, so the 30-second
        // timeout cannot hide the gift while the popup is up.
        DataMng.Instance.MoviePopUp.SetActive(true);
        SoundMng.Instance.Play_UI_PopUp();
        MovieController.SetIsDia(true);
        StopCoroutine(MovieUpdate);
    }

    public void MovieDogTouchDown()
    {
        DataMng.Instance.MovieDogPopUp.SetActive(true);
        SoundMng.Instance.Play_UI_PopUp();
        MovieController.SetIsDia(false);
        StopCoroutine(MovieUpdate);
    }

    public void MovieMagnetTouchDown()
    {
        DataMng.Instance.MovieMagnetPopUp.SetActive(true);
        SoundMng.Instance.Play_UI_PopUp();
        MovieController.SetIsMagnet(true);
        StopCoroutine(MovieUpdate);
    }

    //

    public void MovieBoxTrue()
    {
        // Shows the ad, sets MovieController to the diamond case, then hides the popup and the
        // gift. The rotation is not restarted here; in this file only BoxRewald and MovieBoxFalse
        // move it on to the dog gift.
        UnityAdsMng.instance.ShowAd();

        MovieController.SetIsDia(true);
        MovieController.MovieStart();
        DataMng.Instance.MoviePopUp.SetActive(false);
        DataMng.Instance.Movie.SetActive(false);
    }

    public void MovieDogTrue()
    {
        UnityAdsMng.instance.ShowAd();

        MovieController.SetIsDia(false);
        MovieController.MovieStart();
        DataMng.Instance.MovieDogPopUp.SetActive(false);
        DataMng.Instance.MovieDog.SetActive(false);
    }

    public void MovieMagnetTrue()
    {
        UnityAdsMng.instance.ShowAd();

        MovieController.SetIsMagnet(true);
        MovieController.MovieStart();
        DataMng.Instance.MovieMagnetPopUp.SetActive(false);
        DataMng.Instance.MovieMagnet.SetActive(false);
    }

    //

    public void MovieBoxFalse()
    {
        // Declining closes the popup and the gift and goes straight on to the dog gift, keeping
        // the rotation order.
        DataMng.Instance.MoviePopUp.SetActive(false);
        DataMng.Instance.Movie.SetActive(false);
        MovieDogStart();
    }

    public void MovieDogFalse()
    {
        DataMng.Instance.MovieDogPopUp.SetActive(false);
        DataMng.Instance.MovieDog.SetActive(false);
        MovieMagnetStart();
    }

    public void MovieMagnetFalse()
    {
        DataMng.Instance.MovieMagnetPopUp.SetActive(false);
        DataMng.Instance.MovieMagnet.SetActive(false);
        MovieStart();
    }

    //

    public void BoxRewald()
    {
        // Plays the diamond pickup effect at the gift's position and pops an amount of 10 there,
        // then continues the rotation with the dog gift.
        DataMng.Instance.EffectMng.Effect_DiaPick(DataMng.Instance.Movie.transform.position);
        DataMng.Instance.EffectMng.PoP(2, DataMng.Instance.Movie.transform.position, 10);
        MovieDogStart();
    }

    /// <summary>
    /// Starts fever as the dog reward. While fever runs, the timed coroutines here wait in isPiver.
    /// </summary>
    public void DogRewald()
    {
        FoodMng.Instance.FiverStart();
        MovieMagnetStart();
    }

    public void MagnetRewald()
    {
        // Passes the reward to the magnet controller, then returns the rotation to the Movie gift.
        Magnet.MagnetRewald();
        MovieStart();
    }

    //===========================================//

    public void DogProdStart() // 개가 고개 짓을 할 시 불러오는 함수
    {
        // Cancels any dog reaction still running, happy or angry, and starts the happy one. After
        // the first call mDogProd is never null, and stopping a coroutine that has already
        // finished has no effect in Unity.
        if (mDogProd == null)
        {
            mDogProd = DogProd();

            StartCoroutine(mDogProd);
        }
        else
        {
            StopCoroutine(mDogProd);

            mDogProd = DogProd();

            StartCoroutine(mDogProd);
        }
    }

    /// <summary>
    /// Shows the purchase failure toast, then runs the angry reaction, replacing any reaction in
    /// progress.
    /// </summary>
    public void DogAngryProdStart() // 개 포트 업 실패 했을 때 개가 등장 시키는 연출을 도와주는 함수
    {
        TostMesseage_BuyFailure();

        if (mDogProd == null)
        {

            mDogProd = DogAngryProd();

            StartCoroutine(mDogProd);

        }
        else
        {
            StopCoroutine(mDogProd);

            mDogProd = DogAngryProd();

            StartCoroutine(mDogProd);

        }
    }

    /// <summary>
    /// Hides every dog reaction overlay and their shared parent, without touching the dog itself.
    /// </summary>
    public void DogInit()
    {
        DogIdle.transform.parent.gameObject.SetActive(false);
        DogIdle.SetActive(false);
        DogAngry.SetActive(false);
        DogHappy.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the dog and always hides the reaction overlays.
    /// </summary>
    public void DogActive(bool isOn)
    {
        Dog.SetActive(isOn);
        DogIdle.transform.parent.gameObject.SetActive(false);
        DogHappy.SetActive(false);
        DogAngry.SetActive(false);
    }

    /// <summary>
    /// Shows the happy overlay for one second, puts back the idle sprite, then saves.
    /// </summary>
    IEnumerator DogProd() // 개가 고개 짓을 할 시 연출 시작 코루틴
    {
        DogIdle.transform.parent.gameObject.SetActive(true);
        DogAngry.SetActive(false);
        DogHappy.SetActive(true);

        Dog_Orig.sprite = Dog_IdleImage;

        yield return new WaitForSeconds(1);

        DogHappy.SetActive(false);
        DogIdle.transform.parent.gameObject.SetActive(false);

        Dog_Orig.sprite = Dog_IdleImage;

        SaveLoadMng.Instance.Save();
    }

    /// <summary>
    /// Plays the empty sound and shows the angry overlay and sprite for one second, then returns to
    /// the idle sprite.
    /// </summary>
    IEnumerator DogAngryProd() // 개 포트 업 실패 했을 때 개가 등장 시키는 연출 시작 함
    {
        SoundMng.Instance.Play_UI_Empty();
        DogIdle.transform.parent.gameObject.SetActive(true);
        DogHappy.SetActive(false);
        DogAngry.SetActive(true);

        Dog_Orig.sprite = Dog_AngryImage;

        yield return new WaitForSeconds(1);

        DogAngry.SetActive(false);
        DogIdle.transform.parent.gameObject.SetActive(false);

        Dog_Orig.sprite = Dog_IdleImage;
    }

    //============================================//

    public void CharaterDataInit(Sprite IconImg, Sprite FightImg, Sprite FightNpcImg)
    {
        // FightImg is used for both the fight and the food room pictures. SetNativeSize resizes
        // each image to its sprite's pixel size. The NPC sprite goes into slot 0 of DataMng's
        // fight image list.
        Profill_Image.GetComponent<Image>().sprite = IconImg;
        Fight_Image.GetComponent<Image>().sprite = FightImg;
        FoodRoom_Image.GetComponent<Image>().sprite = FightImg;

        Fight_Image.GetComponent<Image>().SetNativeSize();
        FoodRoom_Image.GetComponent<Image>().SetNativeSize();

        DataMng.Instance.FightImg[0] = FightNpcImg;

        Profill_Image.SetActive(true);
    }

    //===========================================//

    public void Ending()
    {
        // Fades in the ending for the current map. The backdrop reaches 70% opacity over 2.6
        // seconds, while the image and text reach full opacity over 2.5 seconds, so mIsEnding
        // clears only after all three have finished.
        if(!mIsEnding)
        {
            mIsEnding = true;

            IsMemorialEnding = false;

            EndingObj.SetActive(true);

            // The image and the text both use the current map's index. EndingTextShow also logs an
            // analytics event for it.
            EndingImage.sprite = EndingImageList[DataMng.Instance.CurrentMapConverter()];

            EndingText.font = DataMng.Instance.MyFont;
            EndingText.text = DataMng.Instance.TextData[EndingTextShow()];

            EndingObj.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            EndingImage.color = new Color(1, 1, 1, 0);
            EndingText.color = new Color(1, 1, 1, 0);

            EndingObj.GetComponent<Image>().DOFade(0.7f, 2.5f + 0.1f).OnComplete(() =>
            {
                mIsEnding = false;
            });

            EndingImage.DOFade(1f, 2.5f);

            EndingText.DOFade(1f, 2.5f);
        }
        
    }
    /// <summary>
    /// Plays the same fade for an ending chosen by number and marks it as a memorial, so EndingEnd
    /// only hides it.
    /// </summary>
    public void Ending(int EndingNumber)
    {
        if (!mIsEnding)
        {
            mIsEnding = true;

            IsMemorialEnding = true;

            EndingObj.SetActive(true);

            EndingImage.sprite = EndingImageList[EndingNumber];

            EndingText.font = DataMng.Instance.MyFont;
            EndingText.text = DataMng.Instance.TextData[EndingTextShow(EndingNumber)];

            EndingObj.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            EndingImage.color = new Color(1, 1, 1, 0);
            EndingText.color = new Color(1, 1, 1, 0);

            EndingObj.GetComponent<Image>().DOFade(0.7f, 2.5f + 0.1f).OnComplete(() =>
            {
                mIsEnding = false;
            });

            EndingImage.DOFade(1f, 2.5f);

            EndingText.DOFade(1f, 2.5f);
        }

    }

    /// <summary>
    /// Maps map index 0 to 4 to TextData entries 87 to 91 and logs the matching place-open event.
    /// Any other index returns 0 and logs nothing.
    /// </summary>
    public int EndingTextShow()
    {
        switch (DataMng.Instance.CurrentMapConverter())
        {
            case 0:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE1_OPEN);
                return 87;

            case 1:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE2_OPEN);
                return 88;
            case 2:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE3_OPEN);
                return 89;
            case 3:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE4_OPEN);
                return 90;
            case 4:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE5_OPEN);
                return 91;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Uses the same table, keyed by the given ending number instead of the current map.
    /// </summary>
    public int EndingTextShow(int EndingNumber)
    {
        switch (EndingNumber)
        {
            case 0:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE1_OPEN);
                return 87;

            case 1:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE2_OPEN);
                return 88;
            case 2:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE3_OPEN);
                return 89;
            case 3:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE4_OPEN);
                return 90;
            case 4:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE5_OPEN);
                return 91;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Fades the image and text out over 2.5 seconds and the backdrop over 2.7. For a stage ending,
    /// the completion then moves HandleAnimation to the height of the next stage button and shows
    /// it; for example, map index 2 uses FromList[3], and any index outside 0 to 4 shows nothing. A
    /// memorial ending is just hidden and its flag cleared. Calls made during a fade are ignored.
    /// </summary>
    public void EndingEnd()
    {
        if (!IsMemorialEnding)
        {
            if (!mIsEnding)
            {
                mIsEnding = true;

                EndingObj.GetComponent<Image>().DOFade(0, 2.5f + 0.2f).OnComplete(() =>
                {
                    EndingObj.SetActive(false);

                    switch (DataMng.Instance.CurrentMapConverter())
                    {
                        case 0:

                            HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[1].transform.position.y, 0);

                            HandleAnimation.SetActive(true);

                            break;

                        case 1:

                            HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[2].transform.position.y, 0);

                            HandleAnimation.SetActive(true);

                            break;

                        case 2:

                            HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[3].transform.position.y, 0);

                            HandleAnimation.SetActive(true);

                            break;

                        case 3:

                            HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[4].transform.position.y, 0);

                            HandleAnimation.SetActive(true);

                            break;

                        case 4:

                            HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[5].transform.position.y, 0);

                            HandleAnimation.SetActive(true);

                            break;

                        default:

                            break;
                    }

                    mIsEnding = false;
                });

                EndingImage.DOFade(0, 2.5f);

                EndingText.DOFade(0, 2.5f);
            }
        }else
        {
            if(!mIsEnding)
            {
                mIsEnding = true;

                EndingObj.GetComponent<Image>().DOFade(0, 2.5f + 0.2f).OnComplete(() =>
                {
                    EndingObj.SetActive(false);

                    IsMemorialEnding = false;

                    mIsEnding = false;
                });

                EndingImage.DOFade(0, 2.5f);

                EndingText.DOFade(0, 2.5f);
            }
        }
        
    }

    //===========================================//

    public void Buy_100_Dia_Rewald()
    {
        // Each diamond purchase reward spawns the pickup effect at its own button and pops the
        // matching amount there.
        DataMng.Instance.EffectMng.Effect_DiaPick(Dia_100.position);
        DataMng.Instance.EffectMng.PoP(2, Dia_100.position, 100);
    }

    public void Buy_200_Dia_Rewald()
    {
        DataMng.Instance.EffectMng.Effect_DiaPick(Dia_200.position);
        DataMng.Instance.EffectMng.PoP(2, Dia_200.position, 200);
    }

    public void Buy_500_Dia_Rewald()
    {
        DataMng.Instance.EffectMng.Effect_DiaPick(Dia_500.position);
        DataMng.Instance.EffectMng.PoP(2, Dia_500.position, 500);
    }

    //===========================================//

    public void CustomerAngry()
    {
        // If the angry display is already showing, it restarts from the beginning, so it always
        // lasts a full second after the latest call.
        if(mIsCustomerAngry)
        {
            StopCoroutine(CustomerAngryProdStart);
        }

        CustomerAngryProdStart = CustomerAngryProd();

        StartCoroutine(CustomerAngryProdStart);
    }

    IEnumerator CustomerAngryProd()
    {
        SoundMng.Instance.Play_UI_Empty();
        Angry.SetActive(true);

        mIsCustomerAngry = true;
        yield return new WaitForSeconds(1);

        Angry.SetActive(false);

        mIsCustomerAngry = false;
    }

    //===========================================//
    IEnumerator AutoPop()
    {
        // Every AutoPopTime seconds, it presses the mixer for the player if they are in Home mode
        // on a map other than Max, the food is not full and the blender is owned. AutoPopTime is
        // read again each loop, so a change applies to the next wait. The loop never ends while
        // this object lives.
        while(true)
        {
            yield return new WaitForSeconds(DataMng.Instance.AutoPopTime);

            if(DataMng.Instance.CurrentGameMode == eGameMode.Home && !Instance.AutoFoodSizeOver() && DataMng.Instance.BlenderHave[DataMng.Instance.CurrentMapConverter()] && DataMng.Instance.CurrentMap != eMap.Max)
            {
                DataMng.Instance.BlenderObj.Mixer_Click_Down();
            }
        }
    }

    //==========================================//
    public void TostMesseage_FoodOverSize()
    {
        // Turning the toast object off and on again makes its OnEnable logic run again, even if it
        // was still visible. The IsText guard allows only one toast at a time.
        if(IsText)
            return;

        IsText = true;

        FoodOverText.SetActive(false);
        FoodOverText.SetActive(true);
    }

    public void TostMesseage_EmptyBlender()
    {
        if (IsText)
            return;

        IsText = true;

        EmptyBlender.SetActive(false);
        EmptyBlender.SetActive(true);
    }

    public void TostMesseage_ScreenShot()
    {
        if (IsText)
            return;

        IsText = true;

        ScreenShotText.SetActive(false);
        ScreenShotText.SetActive(true);
    }

    /// <summary>
    /// Picks the failure toast for the current screen. Any mode other than Food, Truck or Shop uses
    /// the Home toast.
    /// </summary>
    public void TostMesseage_BuyFailure()
    {
        if (IsText)
            return;

        IsText = true;

        switch(DataMng.Instance.CurrentGameMode)
        {
            case eGameMode.Food:
                BuyFailureText_Food.SetActive(false);
                BuyFailureText_Food.SetActive(true);
                break;
            case eGameMode.Truck:
                BuyFailureText_Truck.SetActive(false);
                BuyFailureText_Truck.SetActive(true);
                break;
            case eGameMode.Shop:
                BuyFailureText_Shop.SetActive(false);
                BuyFailureText_Shop.SetActive(true);
                break;
            default:
                BuyFailureText_Home.SetActive(false);
                BuyFailureText_Home.SetActive(true);
                break;
        }
    }

    public void TostMesseage_FestivalFailure()
    {
        if (IsText)
            return;

        IsText = true;

        FestivalFailureText.SetActive(false);
        FestivalFailureText.SetActive(true);
    }

    public void TostMesseage_MovieFaliure()
    {
        if (IsText)
            return;

        IsText = true;

        MovieFailureText.SetActive(false);
        MovieFailureText.SetActive(true);
    }

    //==========================================//

    public void Dia_Pan_Load()
    {
        // Each pan owns three PanList slots, starting at three times its index, so PanList needs
        // 18 entries. The displayed pan sprite then follows CurrentPan; a value outside 0 to 5
        // leaves it unchanged.
        PanCheck(0, 0);
        PanCheck(1, 3);
        PanCheck(2, 6);
        PanCheck(3, 9);
        PanCheck(4, 12);
        PanCheck(5, 15);

        switch(DataMng.Instance.CurrentPan)
        {
            case 0:
                CurrentPan.sprite = PanImageList[0];
                break;
            case 1:
                CurrentPan.sprite = PanImageList[1];
                break;
            case 2:
                CurrentPan.sprite = PanImageList[2];
                break;
            case 3:
                CurrentPan.sprite = PanImageList[3];
                break;
            case 4:
                CurrentPan.sprite = PanImageList[4];
                break;
            case 5:
                CurrentPan.sprite = PanImageList[5];
                break;
        }
    }

    ////==========================================//

    private void PanCheck(int Have, int Number)
    {
        // Of the three slots, Number is shown only when the pan is not owned, Number+1 only when
        // it is owned and current, and Number+2 only when it is owned but not current. For
        // example, pan 1 owned but not current turns PanList[3] off, PanList[4] off and PanList[5]
        // on.
        if(DataMng.Instance.Dia_Pan_Have[Have])
        {
            PanList[Number].SetActive(false);

            if(Have == DataMng.Instance.CurrentPan)
            {
                PanList[Number + 1].SetActive(true);
                PanList[Number + 2].SetActive(false);
            }
            else
            {
                PanList[Number + 1].SetActive(false);
                PanList[Number + 2].SetActive(true);
            }
        }
        else
        {
            PanList[Number].SetActive(true);
            PanList[Number+1].SetActive(false);
            PanList[Number+2].SetActive(false);
        }
    }

    /// <summary>
    /// Buttons 1 to 5 buy pans 1 to 5 using price index number minus one; for example, 3 costs
    /// Dia_Pan_Parice[2] and sets Dia_Pan_Have[3]. Pan 0 is not sold here, and any other number
    /// does nothing. DiaChange saves before ownership is set, so the later Save is the one that
    /// stores the new pan.
    /// </summary>
    public void Dia_Pan_Buy(int number)
    {
        switch (number)
        {
            case 1:
                if(DataMng.Instance.Dia_Pan_Parice[0] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[0]);

                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[1] = true;

                    SaveLoadMng.Instance.Save();

                    Dia_Pan_Load();
                }
                else
                {
                    // DogAngryProdStart already raises the buy failure toast, so the next call
                    // finds IsText set and returns without showing a second one.
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
            case 2:
                if (DataMng.Instance.Dia_Pan_Parice[1] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[1]);

                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[2] = true;

                    SaveLoadMng.Instance.Save();

                    Dia_Pan_Load();
                }
                else
                {
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
            case 3:
                if (DataMng.Instance.Dia_Pan_Parice[2] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[2]);

                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[3] = true;

                    SaveLoadMng.Instance.Save();

                    Dia_Pan_Load();
                }
                else
                {
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
            case 4:
                if (DataMng.Instance.Dia_Pan_Parice[3] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[3]);

                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[4] = true;

                    SaveLoadMng.Instance.Save();

                    Dia_Pan_Load();
                }
                else
                {
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
            case 5:
                if (DataMng.Instance.Dia_Pan_Parice[4] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[4]);

                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[5] = true;

                    SaveLoadMng.Instance.Save();

                    Dia_Pan_Load();
                }
                else
                {
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
        }
    }

    /// <summary>
    /// Makes the pan current, plays the happy dog reaction and refreshes the buttons. The selection
    /// is saved by DogProd when its one-second reaction ends.
    /// </summary>
    public void Dia_Pan_Use(int number)
    {
        SoundMng.Instance.Play_UI_Upgrade_Truck();

        DogProdStart();
        DataMng.Instance.CurrentPan = number;


        Dia_Pan_Load();
    }

    //============================================//

    public void BergerBoardView()
    {
        // Opens the platform leaderboard screen for one board; FoodBoardView opens the other
        // board.
        SocialMng.instance.ShowLeaderboardUI("CggIjsuh1AgQAhAI");
    }

    public void FoodBoardView()
    {
        SocialMng.instance.ShowLeaderboardUI("CggIjsuh1AgQAhAH");
    }

    public void AchievementBoardView()
    {
        SocialMng.instance.ShowAchievementsUI();
    }

    //===========================================//
    public void ActiveMemorial(bool Value)
    {
        // Fades to black over one second, switches Memorial while the screen is covered, then
        // fades back over one second. IsMemorial ignores repeat calls during those two seconds.
        if (IsMemorial)
            return;

        // Starts from fully clear, so the fade always begins at transparent even if the image was
        // left opaque.
        DataMng.Instance.FadeImg.GetComponent<Image>().color = Color.clear;
        DataMng.Instance.FadeImg.SetActive(true);

        IsMemorial = true;
        DataMng.Instance.FadeImg.GetComponent<Image>().DOFade(1f, 1f).OnComplete(() =>
        {
            Memorial.SetActive(Value);

            DataMng.Instance.FadeImg.GetComponent<Image>().DOFade(0f, 1f).OnComplete(() =>
            {
                DataMng.Instance.FadeImg.SetActive(false);
                IsMemorial = false;
            });
        });
    }

    //===========================================//
    public void GameQuit()
    {
        Application.Quit();
    }

    public void GameQuitCancel()
    {
        QuitView.SetActive(false);
    }

    //===========================================//
    void OnApplicationQuit()
    {
        // Saves both the general game data and the food data when the application quits.
        SaveLoadMng.Instance.Save();
        SaveLoadMng.Instance.FoodSave();
    }
}
