/*
 * Builds the play scene in code and fills the managers with the values and objects their scripts
 * read. Build first creates the managers under one root, then the world-space field (background,
 * pan, customers and talk bubbles). Next come the HUD with blenders, money, fever bar, magnet and
 * stage buttons, then ad boxes and popups, and the menu with its truck, food and shop screens.
 * Debug buttons and effects follow, Tutorial is built, and the black fade image comes last. Local
 * helpers such as Box, Ask, MenuButton, Purchase, Drag and Target repeat shared wiring. Jameson
 * and Drag set fields by name through reflection, so those field names must exist on the control
 * types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    /// <summary>GameScene: the play screen, its menus and screens, and the first-play tutorial, with the scene's values.</summary>
    public static class GameScene
    {
        /// <summary>
        /// A hidden text just above centre, with TutorialTextCtrl given the text number and
        /// TostMesseageCtrl added beside it. Several toasts can share one number.
        /// </summary>
        static GameObject Toast(string name, Transform parent, int textId)
        {
            var t = Txt(name, parent, 0, 1, false);
            t.gameObject.Add<TutorialTextCtrl>().TextNumber = textId;
            t.gameObject.Add<TostMesseageCtrl>();
            return t.gameObject;
        }

        /// <summary>
        /// A visible text whose TutorialTextCtrl gets the text number; used for popup and button
        /// labels.
        /// </summary>
        static Text Label(string name, Transform parent, int textId, float x = 0, float y = 0)
        {
            var t = Txt(name, parent, x, y);
            t.gameObject.Add<TutorialTextCtrl>().TextNumber = textId;
            return t;
        }

        /// <summary>
        /// Makes the prefab for food id. It is tagged Food and has a sprite named Food plus the id,
        /// a 1x1 trigger box and an Animator. Its FoodCtrl data points at that same sprite and box,
        /// and it has a Shadow child placed at the same offset the data records.
        /// </summary>
        static GameObject FoodPrefab(int id)
        {
            var go = Engine.Prefab("Food");
            go.tag = "Food";
            var r = go.Add<SpriteRenderer>();
            r.sprite = Spr("Food" + id);
            var box = go.Box(1, 1);
            go.Add<Animator>();
            var food = go.Add<FoodCtrl>();
            food.Data.mFoodimg = r.sprite;
            food.Data.Colider = box;
            food.Data.LocalSacle = new Vector2(0.6f, 0.6f);
            food.Data.ShadowPos = new Vector2(0, -0.45f);
            food.Data.ShadowSize = new Vector2(0.8f, 0.25f);
            // The layer number is the id itself, so food 1 is layer 1 and food 63 is layer 63.
            food.Data.LayerNumber = id;
            food.Shadow = Sprite2D("Shadow", go.transform, 0, -0.45f).transform;
            // Prices grow with the square of the id. For id 50, buying costs 20*2500 = 50000 and
            // selling pays 5*2500 = 12500.
            if (id > 45)
            {
                // 46~63은 데이터 파일에 없어 프리팹이 값을 가진다
                food.Data.Data = new cObj_Data { Obj_Id = id, Category_Id = 6, Stuff_Id = id, Buy_Method = 1, Buy_Price = 20 * id * id, Sell_Price = 5 * id * id };
                // Upgrade values also scale with id squared. For id 46 (2116), the price is 21160,
                // the base spec is 10580, each level adds 2116, and the maximum level is 10.
                food.Data.UpgleData = new cObj_UpgradeData { Dia = 12, Upgrade_Id = id, Obj_Id = id, Buy_Method = 1, Upgrade_Price = 10 * id * id, Max_Level = 10, Base_Spec = 5 * id * id, Upgrade_Spec = id * id };
            }
            return go;
        }

        /// <summary>
        /// Built in dependency order: managers exist before objects are stored into them, menu
        /// screens exist before MenuButton binds them, and the HUD exists before Tutorial places
        /// objects in it.
        /// </summary>
        public static void Build()
        {
            MainCamera(0, 0, -10, 5);

            // ---- managers, kept across scenes under DataMng's parent ----
            var root = Go("Managers", null).transform;
            // DataMng and EventMng are the two hubs that most later objects are stored into.
            var data = Go("DataMng", root).Add<DataMng>();
            var events = Go("EventMng", root).Add<EventMng>();
            var foods = Go("FoodMng", root).Add<FoodMng>();
            foods.gameObject.Add<AudioSource>();
            foods.PopClip = Clip("FoodPop");
            Go("SaveLoadMng", root).Add<SaveLoadMng>();
            // Blank runs first, so every unset Sprite and AudioClip field on SoundMng gets a named
            // blank. The three AudioSources added after it are separate sources, and only HomeBgm
            // loops.
            var sound = Blank(Go("SoundMng", root).Add<SoundMng>());
            sound.HomeBgm = sound.gameObject.Add<AudioSource>();
            sound.HomeBgm.clip = Clip("HomeBgm");
            sound.HomeBgm.loop = true;
            sound.Effect = sound.gameObject.Add<AudioSource>();
            sound.Magnet = sound.gameObject.Add<AudioSource>();
            sound.Magnet.clip = Clip("MagnetLoop");
            Go("UnityAdsMng", root).Add<UnityAdsMng>().GameId = "food-truck";
            Go("SocialMng", root).Add<SocialMng>();
            Go("FirebaseMng", root).Add<FirebaseMng>();

            // ---- the scene's values ----
            Blank(data);
            // Blank(data) just above has already filled DataMng's null sprite and clip fields
            // before the lists below are assigned.
            data.CurrentMap = eMap.Map01;
            // FoodList index is the id minus 1, so food 46 sits at index 45; the last-food grid
            // reads it back that way.
            data.FoodList = Enumerable.Range(1, 63).Select(FoodPrefab).ToList();
            data.CustomerImageList = Sprs("Customer", 25).ToList();
            data.CustomerHappayImageList = Sprs("CustomerHappy", 15).ToList();
            data.CustomerDifficultHappayImageList = Sprs("DifficultHappy", 5).ToList();
            data.FightImg = Sprs("FightNpc", 2);
            data.TruckImage = Sprs("Truck", 25);
            // One gift flag per food, all false, matching the 63 foods.
            data.FoodGift = Enumerable.Repeat(false, 63).ToList();
            // Of the six pans, only the first is owned at the start.
            data.Dia_Pan_Have = new[] { true, false, false, false, false, false };
            data.Dia_Pan_Parice = new List<int> { 50, 100, 200, 300, 500 };
            // FoodCreatSize and FestivalPrice have six entries each, as many as there are stage
            // buttons.
            data.FoodCreatSize = new[] { 12, 14, 16, 18, 20, 20 };
            data.FestivalPrice = new[] { 1000, 5000, 20000, 60000, 150000, 300000 };
            data.DifficulCustomer = new[] { 15, 17, 19, 21, 23 };
            data.AutoPopTime = 5;
            data.FiverCreateSpeed = 0.3f;
            data.IsFestival = false;
            data.IsGranfartehr = true;
            data.FindFoodNumber = 1;

            // ---- the field ----
            var field = Go("Home", null).transform;
            // The field is a world-space root separate from the HUD; its children are
            // SpriteRenderers placed in world units.
            data.Home = field.gameObject;
            // The background starts on BackGround1, the first of the six BackGround sprites given
            // to EventMng.
            var background = Sprite2D("BackGround", field, 0, 0, true, "BackGround1");
            events.BackGroundModel = new[] { background };
            events.BackGroundImage = Sprs("BackGround", 6);
            data.HomeBackround_Fire = Sprite2D("HomeFire", field, 0, -3.3f).gameObject;
            data.FestivalBackGround = Sprite2D("FestivalBackGround", field, 0, 0, false).gameObject;
            // The pan starts on Pan1, the first of six pan sprites, matching the one owned pan.
            events.CurrentPan = Sprite2D("Pan", field, -1.6f, -3.3f, true, "Pan1");
            events.PanImageList = Sprs("Pan", 6).ToList();
            var magnetCenter = Sprite2D("MagnetCenter", field, 0, -1.2f, false).gameObject;
            magnetCenter.Add<MagnetImageRotationCtrl>();

            // Customers share a y of 2.4, with the front spot at x 0.75 and the back spot at x
            // 1.9.
            var customerPrefab = Engine.Prefab("Customer");
            customerPrefab.Add<SpriteRenderer>();
            var customerCtrl = customerPrefab.Add<CustomerCtrl>();
            customerCtrl.FrontPos = new Vector3(0.75f, 2.4f, 0);
            customerCtrl.BackPos = new Vector3(1.9f, 2.4f, 0);
            var moneyPrefab = Engine.Prefab("Money");
            moneyPrefab.Add<SpriteRenderer>().sprite = Spr("CustomerMoney");
            var customers = Go("CustomerMng", field).Add<CustomerMng>();
            customers.Customer = customerPrefab;
            customers.Money = moneyPrefab;
            // The festival time and gain texts sit on the field, hidden.
            customers.FestivalTime = Txt("FestivalTime", field, 0, 4, false);
            customers.FestivalPrice = Txt("FestivalGain", field, 0, 3.6f, false);
            data.Customer = customers;

            // A hidden talk bubble at the front customer's x of 0.75, with its text, three bubble
            // sprites and a deco child. CustomerTalk2 and the wish bubble sit just below it, also
            // hidden.
            var talk = Img("CustomerTalk", field, 0.75f, 3.7f, false).gameObject;
            var talkCtrl = talk.Add<DifficultTextCtrl>();
            talkCtrl.Customer_Talk_Text = Txt("CustomerTalkText", talk.transform);
            talkCtrl.TalkImageList = Sprs("CustomerTalk", 3);
            talkCtrl.Deco = Go("CustomerTalkDeco", talk.transform);
            data.CustomerTalk = talk;
            data.CustomerTalk2 = Txt("CustomerTalk2", field, 0.75f, 3.3f, false);
            var wish = Img("CustomerWish", field, -0.3f, 3, false).gameObject;
            // The wished food is a sprite child of the wish bubble, given to CustomerFoodSizePath.
            wish.Add<CustomerFoodSizePath>().FoodSprite = Sprite2D("WishFood", wish.transform, 0, 0).gameObject;
            data.CustomerTalk3 = wish;
            events.Angry = Img("Angry", field, 0.75f, 3.2f, false).gameObject;

            // ---- blenders ----
            var hud = Ui("UiAll", null).transform;
            // The HUD root is stored in DataMng as UiAll.
            data.UiAll = hud.gameObject;
            var mixer = Go("Blenders", hud, -1.2f, -4).Add<MixerCtrl>();
            mixer.gameObject.Add<AudioSource>();
            // Four mixer clips, named Mixer1 to Mixer4.
            mixer.MixerSound = Enumerable.Range(1, 4).Select(i => Clip("Mixer" + i)).ToArray();
            data.BlenderObj = mixer;
            data.BlenderData = new List<cBlender>();
            // Five blender buttons share one spot and one handler, and only the first starts
            // active. Each gets a Flavor child at fill 0 and its own original and point sprites,
            // numbered from 1.
            for (int i = 0; i < 5; i++)
            {
                // The lambda reads data.BlenderObj at click time, so every blender calls the mixer
                // stored in DataMng.
                var b = Btn("Mixer", mixer.transform, () => data.BlenderObj.Mixer_Click_Down(), 0, 0, i == 0);
                var flavor = Img("Flavor", b.transform);
                flavor.fillAmount = 0;
                data.BlenderData.Add(new cBlender { Blender = b.gameObject, Blender_Image = b.GetComponent<Image>(), Blender_FlavorImage = flavor, Blender_OrignalImage = Spr("Blender" + (i + 1)), Blender_PointImage = Spr("BlenderPoint" + (i + 1)) });
            }
            // The mixer starts with the first blender's flavor image, the only active blender.
            mixer.Flavor = data.BlenderData[0].Blender_FlavorImage;

            // ---- HUD ----
            var profile = Ui("Profile", hud, -1.8f, 4.4f).gameObject;
            events.Profill_Image = Img("ProfileImage", profile.transform, 0, 0, false).gameObject;
            var moneyUi = Ui("MoneyUi", hud, 0.8f, 4.4f).gameObject;
            // Gold uses text id 1 and money text number 25, sitting 0.2 above centre. Dia uses id
            // 2 and 26, sitting 0.2 below.
            foreach (var (name, id, number) in new[] { ("Gold", 1, 25), ("Dia", 2, 26) })
            {
                var m = Txt(name, moneyUi.transform, 0, id == 1 ? 0.2f : -0.2f).gameObject.Add<MoneyDataChange>();
                m.TextID = id;
                m.MoneyTextNumber = number;
            }
            // One slider is shared: FiverCtrl holds it as SliderCtrl and its object as FIverBar.
            // FoodMng reaches the fever control through Fiver.
            var feverBar = Ui("FiverBar", hud, 0, 3.8f).Add<Slider>();
            var fiver = Go("Fiver", hud).Add<FiverCtrl>();
            fiver.SliderCtrl = feverBar;
            fiver.FIverBar = feverBar.gameObject;
            fiver.FIverBackground = Img("FiverBackground", fiver.transform).gameObject;
            fiver.FIverFire = Img("FiverFire", fiver.transform, 0, -3).gameObject;
            fiver.FIverLight = Img("FiverLight", fiver.transform, 0, 2).gameObject;
            fiver.Profill = profile;
            fiver.MoneyUi = moneyUi;
            foods.Fiver = fiver;
            events.FoodCountText = Txt("FoodCount", hud, 1.8f, -3.6f);
            events.MoneyUpText = Txt("MoneyUpText", hud, 0.75f, 3);
            // The money-up text starts with its Text disabled, not its object inactive.
            events.MoneyUpText.enabled = false;

            // The lambda reads events.Magnet only when clicked, and that field is set to this
            // control a few lines below.
            var magnet = Btn("Magnet", hud, () => events.Magnet.ButtonDown(), 1.9f, -4).gameObject.Add<MagnetCtrl>();
            // Blank fills the magnet's null sprite and clip fields. MagnetFront is the button's
            // own Image.
            Blank(magnet);
            magnet.MagnetFront = magnet.GetComponent<Image>();
            magnet.CoolText = Txt("MagnetCoolTime", magnet.transform);
            magnet.MagnetCenter = magnetCenter;
            events.Magnet = magnet;

            // From: 재료 (스테이지) 버튼
            var fromBar = Ui("FromBar", hud, -2.3f, 2.5f).gameObject;
            data.From = fromBar;
            data.FromList = new List<GameObject>();
            events.FromCtrl = new List<FromButtonCtrl>();
            // Six stage buttons map to Map01 to Map05 and then eMap.Max. They are stacked 0.8
            // apart downward and start darkened to 0.3 grey.
            var maps = new[] { eMap.Map01, eMap.Map02, eMap.Map03, eMap.Map04, eMap.Map05, eMap.Max };
            for (int i = 0; i < 6; i++)
            {
                var from = Img("From" + (i + 1), fromBar.transform, 0, -i * 0.8f).gameObject.Add<FromButtonCtrl>();
                from.From = maps[i];
                from.FromNumber = i;
                from.GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f);
                // OnClick reuses or adds a Button on the stage image and attaches ButtonDown.
                from.gameObject.OnClick(from.ButtonDown);
                data.FromList.Add(from.gameObject);
                events.FromCtrl.Add(from);
            }
            // FromImageObj, FromList and FromCtrl are filled in the same order, so index i means
            // the same stage in all three.
            events.FromImageObj = data.FromList.Select(f => f.GetComponent<Image>()).ToArray();
            events.FromImageList = Sprs("From", 6);
            events.FromChoiseImageList = Sprs("FromChoise", 6);

            // ---- dog, ad boxes, ending, hand ----
            events.Dog = Img("Dog", hud, -1.5f, 0, false).gameObject;
            // Dog_Orig is the dog's own Image. The three faces sit under a hidden DogTalk child,
            // and each starts hidden.
            events.Dog_Orig = events.Dog.GetComponent<Image>();
            var dogTalk = Ui("DogTalk", events.Dog.transform, 0, 1, false).transform;
            events.DogIdle = Img("DogIdle", dogTalk, 0, 0, false).gameObject;
            events.DogHappy = Img("DogHappy", dogTalk, 0, 0, false).gameObject;
            events.DogAngry = Img("DogAngry", dogTalk, 0, 0, false).gameObject;
            events.Dog_IdleImage = Spr("DogIdleFace");
            events.Dog_AngryImage = Spr("DogAngryFace");

            // Builds a hidden ad box button at (-1.5, 1.5) on the HUD that calls the given handler
            // and carries MoviePaticleCtrl. All three boxes share that spot.
            GameObject Box(string name, Action touch)
            {
                var box = Btn(name, hud, touch, -1.5f, 1.5f, false).gameObject;
                box.Add<MoviePaticleCtrl>();
                return box;
            }
            // Builds a hidden yes/no popup with a label using text number 11 and buttons at x -0.7
            // and 0.7.
            GameObject Ask(string name, Action yes, Action no)
            {
                var popup = Img(name, hud, 0, 0, false).transform;
                Label(name + "Text", popup, 11, 0, 0.5f);
                Btn(name + "Yes", popup, yes, -0.7f, -0.5f);
                Btn(name + "No", popup, no, 0.7f, -0.5f);
                return popup.gameObject;
            }
            // Boxes and popups pair by name: a box touch calls its TouchDown handler, and the
            // matching popup's Yes and No call its True and False handlers.
            data.Movie = Box("MovieBox", events.MovieBoxTouchDown);
            data.MovieDog = Box("MovieDog", events.MovieDogTouchDown);
            data.MovieMagnet = Box("MovieMagnet", events.MovieMagnetTouchDown);
            data.MoviePopUp = Ask("MoviePopUp", events.MovieBoxTrue, events.MovieBoxFalse);
            data.MovieDogPopUp = Ask("MovieDogPopUp", events.MovieDogTrue, events.MovieDogFalse);
            data.MovieMagnetPopUp = Ask("MovieMagnetPopUp", events.MovieMagnetTrue, events.MovieMagnetFalse);
            events.MovieController = Go("MovieController", hud).Add<MovieCtrl>();

            // The whole ending screen is one button, so a click anywhere on it calls EndingEnd.
            events.EndingObj = Btn("Ending", hud, events.EndingEnd, 0, 0, false).gameObject;
            events.EndingImage = Img("EndingImage", events.EndingObj.transform, 0, 1);
            events.EndingText = Txt("EndingText", events.EndingObj.transform, 0, -2);
            events.EndingImageList = Sprs("Ending", 5);
            events.HandleAnimation = Img("Hand", hud, -1.6f, 0, false).gameObject;
            events.HandleAnimation.Add<UiHandleCtrl>().Number = 3;

            // ---- popups ----
            var popUp = Img("PopUp", hud, 0, 0, false).gameObject.Add<PopUpCtrl>();
            popUp.img = Img("PopUpFood", popUp.transform, 0, 1);
            var size = popUp.img.gameObject.Add<FoodImageSizePath>();
            // The food popup image and the food info image are both set to 200 by 200 through
            // FoodImageSizePath.
            size.SizeX = size.SizeY = 200;
            popUp.NameText = Txt("PopUpName", popUp.transform, 0, 0);
            popUp.StoryText = Txt("PopUpStory", popUp.transform, 0, -0.5f);
            Btn("PopUpClose", popUp.transform, events.PopUpEnd, 0, -1.5f);
            data.PopUp = popUp.gameObject;

            var info = Img("FoodInfoPopUp", hud, 0, 0, false).gameObject.Add<FoodInfoPopUpCtrl>();
            info.img = Img("FoodInfoImage", info.transform, 0, 1.5f);
            // The size variable is reused for the info popup's image.
            size = info.img.gameObject.Add<FoodImageSizePath>();
            size.SizeX = size.SizeY = 200;
            info.NameText = Txt("FoodInfoName", info.transform, 0, 0.5f);
            info.InfoText = Txt("FoodInfoStory", info.transform, 0, 0);
            info.PriceText = Txt("FoodInfoPrice", info.transform, 0, -0.5f);
            info.LevelText = Txt("FoodInfoLevel", info.transform, 0, -1);
            info.MySlider = Ui("FoodInfoLevelBar", info.transform, 0, -1.3f).Add<Slider>();
            Btn("FoodInfoClose", info.transform, info.PopUpEnd, 0, -2);
            data.FoodInfoPopUp = info.gameObject;

            var option = Img("OptionPopUp", hud, 0, 0, false).transform;
            Btn("BergerBoard", option, events.BergerBoardView, 0, 1);
            Btn("FoodBoard", option, events.FoodBoardView, 0, 0.5f);
            Btn("AchievementBoard", option, events.AchievementBoardView, 0, 0);
            // Exit gets no listener from Btn. HakerCtrl.ButtonDown is attached after the control
            // is added, through OnClick reusing the same Button.
            var exit = Btn("Exit", option, null, 0, -0.5f).gameObject;
            var haker = exit.Add<HakerCtrl>();
            exit.OnClick(haker.ButtonDown);
            Btn("OptionClose", option, events.OptionPopUpOff, 0, -1.5f);
            data.OptionPopUp = option.gameObject;

            events.QuitView = Img("QuitView", hud, 0, 0, false).gameObject;
            // The quit confirmation uses text number 14.
            Label("QuitText", events.QuitView.transform, 14, 0, 0.5f);
            Btn("GameQuit", events.QuitView.transform, events.GameQuit, -0.7f, -0.5f);
            Btn("GameQuitCancel", events.QuitView.transform, events.GameQuitCancel, 0.7f, -0.5f);

            // Toasts use text numbers 1 to 6, and the four buy failures share 6.
            events.FoodOverText = Toast("FoodOverText", hud, 1);
            events.EmptyBlender = Toast("EmptyBlender", hud, 2);
            events.ScreenShotText = Toast("ScreenShotText", hud, 3);
            events.MovieFailureText = Toast("MovieFailureText", hud, 4);
            events.FestivalFailureText = Toast("FestivalFailureText", hud, 5);
            events.BuyFailureText_Truck = Toast("BuyFailureText_Truck", hud, 6);
            events.BuyFailureText_Food = Toast("BuyFailureText_Food", hud, 6);
            events.BuyFailureText_Shop = Toast("BuyFailureText_Shop", hud, 6);
            events.BuyFailureText_Home = Toast("BuyFailureText_Home", hud, 6);
            // The two Jameson text holders are bare, hidden UI objects.
            events.Food_Jameson_Text = Ui("Food_Jameson_Text", hud, 0, 0, false).gameObject;
            events.Shop_Jameson_Text = Ui("Shop_Jameson_Text", hud, 0, 0, false).gameObject;

            // 그랜파더의 축제 제안
            events.Granfartehr = Ui("Granfartehr", hud, 0, 0, false).gameObject;
            // The Granfartehr holder carries FoodSizeOverTextCtrl. Its Npc image is active inside
            // the hidden holder, while the talk bubble with the price text and yes/no buttons
            // starts hidden.
            var grandfather = events.Granfartehr.Add<FoodSizeOverTextCtrl>();
            grandfather.Npc = Img("Grandfather", events.Granfartehr.transform).gameObject;
            grandfather.NpcTalk = Img("GrandfatherTalk", events.Granfartehr.transform, 0, 1, false).gameObject;
            grandfather.FestivalPriceText = Txt("FestivalPriceText", grandfather.NpcTalk.transform);
            Btn("FestivalYes", grandfather.NpcTalk.transform, grandfather.Button_True, -0.7f, -0.5f);
            Btn("FestivalNo", grandfather.NpcTalk.transform, grandfather.Button_False, 0.7f, -0.5f);
            events.Festival = Img("Festival", events.Granfartehr.transform, 0, 3, false).gameObject;

            data.Fight = Img("Fight", hud, 0, 0, false).gameObject;
            // FightImageCtrl goes on the NPC image at x 1; the player image sits opposite at x -1.
            var npc = Img("FightNpc", data.Fight.transform, 1, 0).gameObject.Add<FightImageCtrl>();
            npc.NpcName = Txt("FightNpcName", data.Fight.transform, 1, -1.5f);
            events.Fight_Image = Img("FightPlayer", data.Fight.transform, -1, 0).gameObject;
            Btn("FightClose", data.Fight.transform, events.FightEnd, 0, -3);

            events.Memorial = Img("Memorial", hud, 0, 0, false).gameObject;
            var memorial = events.Memorial.Add<MemorialCtrl>();
            memorial.ImageList = new List<Image>();
            // n copies i on each pass so button k calls Button_Down(k) for 0 to 4. Capturing the
            // shared loop variable would give every button 5.
            for (int i = 0; i < 5; i++)
            {
                int n = i;
                // Buttons step down one unit each, from y 2 to y -2.
                memorial.ImageList.Add(Btn("Memorial" + (i + 1), events.Memorial.transform, () => memorial.Button_Down(n), 0, 2 - i).GetComponent<Image>());
            }
            Btn("MemorialClose", events.Memorial.transform, () => events.ActiveMemorial(false), 0, -3.5f);

            // ---- menu and its screens ----
            var menu = Ui("Menu", hud, 2.2f, 3).gameObject;
            data.Menu = menu;
            // The slide button's Image and the two MenuSlide sprites are given to EventMng.
            events.MenuImage = Btn("MenuSlide", menu.transform, events.Menu_Slide_Button).GetComponent<Image>();
            events.MenuImageList = Sprs("MenuSlide", 2);
            Btn("Option", menu.transform, events.OptionPopUpOn, 0, 0.8f);
            Btn("MemorialOpen", menu.transform, () => events.ActiveMemorial(true), 0, 1.6f);
            // Menu buttons live under a hidden MenuList, while the screens they open sit under a
            // separate Screens root on the HUD.
            var menuList = Ui("MenuList", menu.transform, 0, 0, false).transform;
            var panels = Ui("Screens", hud).transform;
            events.MenuList = new List<GameObject>();
            // Builds a menu entry placed 0.8 lower per entry already in events.MenuList, so the
            // first sits at -0.8 and the fourth at -3.2. Its y scale starts at 0. An entry with a
            // panel gets a close button named by replacing Menu with Close (TruckMenu gives
            // TruckClose), while MiniGame passes no panel and gets none.
            MenuButtonCtrl MenuButton(string name, eGameMode mode, GameObject panel, int textId)
            {
                var b = Btn(name, menuList, null, 0, -0.8f * (events.MenuList.Count + 1)).gameObject;
                b.transform.localScale = new Vector3(1, 0, 1);
                Label(name + "Text", b.transform, textId);
                var ctrl = b.Add<MenuButtonCtrl>();
                ctrl.Mode = mode;
                ctrl.Panel = panel;
                b.OnClick(ctrl.ButtonDown);
                // Added only after the position is computed, so the count before the add is the
                // row index.
                events.MenuList.Add(b);
                if (panel != null) Btn(name.Replace("Menu", "Close"), panel.transform, ctrl.Close, 2, 4.2f);
                return ctrl;
            }

            // The truck screen has five Truck images in a row from x -1.6 to 1.6 and six upgrade
            // rows in TruckScroll.
            var truckPanel = Img("TruckPanel", panels, 0, 0, false).gameObject;
            var truck = truckPanel.Add<UiTruckCtrl>();
            truck.Up1 = Img("Truck1", truckPanel.transform, -1.6f, 3);
            truck.Up2 = Img("Truck2", truckPanel.transform, -0.8f, 3);
            truck.Up3 = Img("Truck3", truckPanel.transform, 0, 3);
            truck.Up4 = Img("Truck4", truckPanel.transform, 0.8f, 3);
            truck.Up5 = Img("Truck5", truckPanel.transform, 1.6f, 3);
            // The cast holds because Ui always adds a RectTransform.
            truck.TruckScroll = (RectTransform)Ui("TruckScroll", truckPanel.transform).transform;
            truck.TruckName = Txt("TruckName", truckPanel.transform, 0, 2.3f);
            for (int i = 1; i <= 6; i++)
            {
                // Rows run from y 1.1 for id 1 down 0.9 each to y -3.4 for id 6.
                var item = Ui("TruckItem" + i, truck.TruckScroll, 0, 2 - i * 0.9f).Add<TruckUpgradeCtrl>();
                item.UpgradeId = i;
                item.Truck = truck;
                item.NameText = Txt("TruckItemName" + i, item.transform, -1, 0.2f);
                item.InfoText = Txt("TruckItemInfo" + i, item.transform, -1, -0.2f);
                item.LevelText = Txt("TruckItemLevel" + i, item.transform, 0.5f, 0);
                item.PriceText = Txt("TruckItemPrice" + i, item.transform, 1.5f, 0);
                // The upgrade button sits on the price text's spot at x 1.5.
                Btn("TruckUpgrade" + i, item.transform, item.ButtonDown, 1.5f, 0);
            }

            var foodPanel = Img("FoodPanel", panels, 0, 0, false).gameObject;
            var upgrade = foodPanel.Add<UpgradeMng>();
            // Blank fills UpgradeMng's null sprite and clip fields before its rows are built.
            Blank(upgrade);
            events.FoodRoom_Image = Img("FoodRoomImage", foodPanel.transform, 0, 3.5f).gameObject;
            upgrade.FoodList = Ui("FoodUpgradeList", foodPanel.transform).gameObject;
            upgrade.Obj = new UpgradeObjeckt[9];
            // Nine rows 0.7 apart from y 2.5. Each row's upgrade image carries an UpgradeCtrl with
            // its index 0 to 8.
            for (int i = 0; i < 9; i++)
            {
                var row = Ui("FoodItem" + (i + 1), upgrade.FoodList.transform, 0, 2.5f - i * 0.7f).transform;
                var o = upgrade.Obj[i] = new UpgradeObjeckt();
                o.FoodImage = Img("FoodImage" + (i + 1), row, -1.8f, 0);
                o.FoodImg = o.FoodImage.gameObject;
                o.LevelBar = Ui("Level" + (i + 1), row, -0.6f, 0).Add<Slider>();
                var ctrl = Img("Upgrade" + (i + 1), row, 1.2f, 0).gameObject.Add<UpgradeCtrl>();
                ctrl.ButtonNumber = i;
                // One click calls UpgradeButtonDown and then ButtonUp, in that order.
                ctrl.gameObject.OnClick(() => { ctrl.UpgradeButtonDown(); ctrl.ButtonUp(); });
                o.Btt = ctrl.gameObject;
                var price = Ui("PriceGroup", ctrl.transform).transform;
                o.FoodUpPrice = Txt("Price" + (i + 1), price, 0.2f, 0);
                o.MoneyImg = Img("Money" + (i + 1), price, -0.3f, 0);
                ctrl.MoneyImg = o.MoneyImg.gameObject;
                o.Information = Btn("Info" + (i + 1), row, ctrl.InfoButtonDown, 0.3f, 0).gameObject;
                // The Max marker shares the upgrade control's spot and starts hidden.
                o.MaxLevelButton = Img("Max" + (i + 1), row, 1.2f, 0, false).gameObject;
            }
            upgrade.LastFoodList = Ui("LastFoodList", foodPanel.transform, 0, 0, false).gameObject;
            var last = upgrade.LastFoodList.Add<LastFoodUpgradeCtrl>();
            last.PopUpObj = info.gameObject;
            last.FoodImageList = new List<Image>();
            // Eighteen buttons for foods 46 to 63 in a grid six wide. For j = 7 (food 53, column
            // 1, row 1), x = -1.5 + 0.6 = -0.9 and y = 2 - 0.8 = 1.2.
            for (int j = 0; j < 18; j++)
            {
                // number is copied on each pass so every lambda keeps its own food id.
                int number = 46 + j;
                var img = Btn("LastFood" + number, last.transform, () => last.PopUpActive(number), -1.5f + j % 6 * 0.6f, 2 - j / 6 * 0.8f).GetComponent<Image>();
                // FoodList is zero-based, hence number - 1. Each image shows the food's sprite
                // tinted black.
                img.sprite = data.FoodList[number - 1].GetComponent<FoodCtrl>().Data.mFoodimg;
                img.color = Color.black;
                last.FoodImageList.Add(img);
            }
            data.FoodUpgradeMng = upgrade;

            var shopPanel = Img("ShopPanel", panels, 0, 0, false).gameObject;
            Txt("ShopTalk", shopPanel.transform, 0, 3.5f).gameObject.Add<DiaShopTalkCtrl>();
            // Three entries per pan, all at one spot, in a fixed order: buy button, in-use marker,
            // use button. Pan p's entries sit at indexes 3p, 3p+1 and 3p+2.
            events.PanList = new List<GameObject>();
            for (int p = 0; p < 6; p++)
            {
                int pan = p;
                float y = 2.5f - p * 0.8f;
                events.PanList.Add(Btn("PanBuy" + p, shopPanel.transform, () => events.Dia_Pan_Buy(pan), 1, y).gameObject);
                events.PanList.Add(Img("PanUsing" + p, shopPanel.transform, 1, y).gameObject);
                events.PanList.Add(Btn("PanUse" + p, shopPanel.transform, () => events.Dia_Pan_Use(pan), 1, y).gameObject);
            }
            // Builds a purchase button with product id dia_ plus the count. x grows with the
            // count: 100 at -1.1, 200 at -0.7, 500 at 0.5. reward runs when the purchase
            // completes, and a click starts the purchase.
            Transform Purchase(int dia, Action reward)
            {
                var b = Btn("Dia" + dia, shopPanel.transform, null, -1.5f + dia / 250f, -2.8f).gameObject;
                var iap = b.Add<IAPButton>();
                iap.productId = "dia_" + dia;
                iap.onPurchaseComplete.AddListener(product => reward());
                b.OnClick(iap.PurchaseProduct);
                return b.transform;
            }
            events.Dia_100 = Purchase(100, events.Buy_100_Dia_Rewald);
            events.Dia_200 = Purchase(200, events.Buy_200_Dia_Rewald);
            events.Dia_500 = Purchase(500, events.Buy_500_Dia_Rewald);

            // Menu entries are made after all three screens exist, since each one puts a close
            // button on its panel. Their labels use text numbers 7 to 10.
            MenuButton("TruckMenu", eGameMode.Truck, truckPanel, 7);
            MenuButton("FoodMenu", eGameMode.Food, foodPanel, 8);
            MenuButton("ShopMenu", eGameMode.Shop, shopPanel, 9);
            MenuButton("MiniGameMenu", eGameMode.MiniGame, null, 10);

            // ---- debug buttons ----
            var debug = Ui("Debug", hud, -2.5f, -4.6f).transform;
            // Debug buttons sit in a row 0.4 apart at the HUD's lower left, each calling an
            // EventMng test handler.
            Btn("TestMoneyUp", debug, events.TestMoneyUp, 0, 0);
            Btn("TestNextStage", debug, events.TestNextStage, 0.4f, 0);
            Btn("TestNextPopUp", debug, events.TestNextPopUp, 0.8f, 0);
            Btn("TestDifficult", debug, events.TestDifficult, 1.2f, 0);
            Btn("TestFight", debug, events.TestFight, 1.6f, 0);

            // ---- effects and fade ----
            var effects = Go("Effects", hud).Add<MoneyEffectMng>();
            // Four hidden effect images are placed under MoneyEffectMng.
            effects.DiaPick = Img("DiaPick", effects.transform, 0, 0, false).gameObject;
            effects.FoodMix = Img("FoodMix", effects.transform, 0, 0, false).gameObject;
            effects.GoldIcon = Img("GoldIcon", effects.transform, 0, 0, false).gameObject;
            effects.DiaIcon = Img("DiaIcon", effects.transform, 0, 0, false).gameObject;
            data.EffectMng = effects;

            // ---- in-game tips ----
            events.Tutorial = Ui("TutorialTip", hud).gameObject;
            var tips = events.Tutorial.Add<TutorialButtonCtrl>();
            // A second, hidden Jameson for in-game tips, linked back to the tip control.
            tips.Jameson = Jameson<TutorialJamson2Ctrl>("Jameson2", events.Tutorial.transform, tips.Tutorial_Jamson_Button_Down);
            tips.Jameson.gameObject.SetActive(false);
            tips.Jameson.JamesonCtrl = tips;

            // Tutorial is built before the fade, so the fade image created next is the HUD's last
            // child.
            Tutorial(hud, events, data);

            data.FadeImg = Img("Fade", hud, 0, 0, false).gameObject;
            // The fade starts hidden and fully black.
            data.FadeImg.GetComponent<Image>().color = Color.black;
        }

        /// <summary>Jameson, the mixer who talks: his text in a bubble and the touch hint.</summary>
        static T Jameson<T>(string name, Transform parent, Action touch) where T : MonoBehaviour
        {
            // Builds a Jameson button at y -2 with a talk bubble, then adds T and sets its
            // JamesonText and TouchImage fields by reflection. GetField finds public fields only;
            // if either name is missing it returns null and the SetValue call throws. Blank then
            // fills T's remaining null sprites and clips.
            var go = Btn(name, parent, touch, 0, -2).gameObject;
            var talk = Img(name + "Talk", go.transform, 0, 1).transform;
            var ctrl = go.Add<T>();
            typeof(T).GetField("JamesonText").SetValue(ctrl, Txt(name + "Text", talk));
            typeof(T).GetField("TouchImage").SetValue(ctrl, Img(name + "Touch", go.transform, 1, -0.5f));
            Blank(ctrl);
            return ctrl;
        }

        /// <summary>The first-play tutorial and the character choice at its end.</summary>
        static void Tutorial(Transform hud, EventMng events, DataMng data)
        {
            // Tutorial UI sits under the HUD, while the drag steps live in a separate hidden
            // world-space TutorialField of sprites and 2D colliders that a press finds by world
            // point.
            var ui = Ui("Tutorial", hud).transform;
            var tutorial = Go("TutorialCtrl", ui).Add<TutorialCtrl>();
            tutorial.gameObject.Add<AudioSource>();
            Blank(tutorial);
            // Four tutorial mixer clips, named TutorialMixer1 to TutorialMixer4.
            tutorial.MixerSound = Enumerable.Range(1, 4).Select(i => Clip("TutorialMixer" + i)).ToArray();
            var jameson = Jameson<TutorialJamsonCtrl>("Jameson", tutorial.transform, tutorial.Tutorial_Jamson_Button_Down);
            jameson.JamesonCtrl = tutorial;
            jameson.ExtraText = Txt("JamesonExtra", jameson.transform, 0, -0.5f);
            tutorial.Tutorial_Jamson = jameson.gameObject;
            tutorial.Tutorial_Basic = Img("TutorialBasic", tutorial.transform, 0, 0, false).gameObject;
            tutorial.Tutorial_Basci_Mixer = Img("TutorialBasicMixer", tutorial.transform, -1.2f, -4).gameObject;
            tutorial.Tutorial_01 = Ui("Tutorial01", tutorial.transform, 0, 0, false).gameObject;
            // The tutorial mixer button takes the first real blender's spot (-1.2, -4) and has its
            // own Flavor at fill 0.
            var tutorialMixer = Btn("TutorialMixer", tutorial.Tutorial_01.transform, tutorial.Tutorial01_ButtonDown, -1.2f, -4).transform;
            tutorial.Flavor = Img("TutorialFlavor", tutorialMixer);
            tutorial.Flavor.fillAmount = 0;
            tutorial.Tutorial_01_Mask = Img("Tutorial01Mask", tutorial.Tutorial_01.transform).gameObject;
            tutorial.Tutorial_01_Food = Img("Tutorial01Food", tutorial.Tutorial_01.transform, -1.2f, -3, false).gameObject;
            tutorial.FiverGuide = Img("FiverGuide", tutorial.transform, 0, 3.8f, false).gameObject;

            // 튜토리얼 필드 : 끌어다 놓는 음식과 "Finish" 목표
            var field = Go("TutorialField", null, 0, 0, false).transform;
            // Builds a draggable food: a sprite with a 0.6 trigger box and control T. A click
            // sends Food_Click to the object, and T's public _TutorialCtrl field is set by
            // reflection to the tutorial.
            GameObject Drag<T>(string name, Transform parent, float x, float y) where T : MonoBehaviour
            {
                var go = Sprite2D(name, parent, x, y).gameObject;
                go.Box(0.6f, 0.6f);
                var ctrl = go.Add<T>();
                // SendMessage reaches any component on the object that has a Food_Click method.
                go.OnClick(() => go.SendMessage("Food_Click"));
                typeof(T).GetField("_TutorialCtrl").SetValue(ctrl, tutorial);
                return go;
            }
            // Builds a drop target: a sprite with a 0.6 trigger box tagged Finish.
            GameObject Target(string name, Transform parent, float x, float y, bool active = true)
            {
                var go = Sprite2D(name, parent, x, y, active).gameObject;
                go.Box(0.6f, 0.6f, true, "Finish");
                return go;
            }

            tutorial.Tutorial_02 = Go("Tutorial02", field, 0, 0, false);
            // Step 2: the food at (-1, -1) is dragged onto the target at (1, -1), where the hidden
            // result sprite also sits.
            var merge = Drag<TutorialFoodCtrl>("TutorialFood", tutorial.Tutorial_02.transform, -1, -1).GetComponent<TutorialFoodCtrl>();
            Target("TutorialTarget", tutorial.Tutorial_02.transform, 1, -1);
            merge.ResultFood = Sprite2D("TutorialResult", tutorial.Tutorial_02.transform, 1, -1, false).gameObject;
            merge.Mask = Sprite2D("Tutorial02Mask", tutorial.Tutorial_02.transform, 0, 0).gameObject;

            tutorial.Tutorial_03 = Go("Tutorial03", field, 0, 0, false);
            // Step 3: the magnet button takes the HUD magnet's spot (1.9, -4) and is linked back
            // to the tutorial.
            var magnet = Btn("TutorialMagnet", tutorial.Tutorial_03.transform, null, 1.9f, -4).gameObject.Add<TutorialMagnetCtrl>();
            magnet.gameObject.OnClick(magnet.ButtonDown);
            magnet.MagnetButtonImage = magnet.GetComponent<Image>();
            magnet._TutorialCtrl = tutorial;
            magnet._Mask = Sprite2D("Tutorial03Mask", tutorial.Tutorial_03.transform, 0, 0).gameObject;
            magnet.MagnetEffect = Sprite2D("TutorialMagnetEffect", tutorial.Tutorial_03.transform, 0, -1.2f, false).gameObject;
            magnet.ImageFood = Img("TutorialMagnetFoods", tutorial.Tutorial_03.transform).gameObject;
            magnet.SpriteFood = Go("TutorialSpriteFoods", tutorial.Tutorial_03.transform, 0, 0, false);
            // Four Food1 sprites form a square. The hidden Food2 and Food3 sprites sit at the
            // magnet centre (0, -1.2), and the three mix positions are at y -0.5.
            var s = magnet.SpriteFood.transform;
            magnet.Food01_1 = Sprite2D("TutorialFood1_1", s, -1, 0, true, "Food1").gameObject;
            magnet.Food01_2 = Sprite2D("TutorialFood1_2", s, 1, 0, true, "Food1").gameObject;
            magnet.Food01_3 = Sprite2D("TutorialFood1_3", s, -1, -2, true, "Food1").gameObject;
            magnet.Food01_4 = Sprite2D("TutorialFood1_4", s, 1, -2, true, "Food1").gameObject;
            magnet.Food02_1 = Sprite2D("TutorialFood2_1", s, 0, -1.2f, false, "Food2").gameObject;
            magnet.Food02_2 = Sprite2D("TutorialFood2_2", s, 0, -1.2f, false, "Food2").gameObject;
            magnet.Food03 = Sprite2D("TutorialFood3", s, 0, -1.2f, false, "Food3").gameObject;
            magnet.FoodMixPos01 = Go("TutorialMixPos1", s, -1, -0.5f);
            magnet.FoodMixPos02 = Go("TutorialMixPos2", s, 1, -0.5f);
            magnet.FoodMixPos03 = Go("TutorialMixPos3", s, 0, -0.5f);
            magnet.OnImage = Spr("TutorialMagnetOn");

            tutorial.Tutorial_04 = Go("Tutorial04", field, 0, 0, false);
            // Step 4: the food at (0, -1) is dragged to the angry customer, a Finish target at the
            // front spot (0.75, 2.4). The hidden happy face sits in the same place.
            var serve = Drag<TutorialCustomerCtrl>("TutorialCustomerFood", tutorial.Tutorial_04.transform, 0, -1).GetComponent<TutorialCustomerCtrl>();
            serve.Customer_Angry = Target("TutorialCustomerAngry", tutorial.Tutorial_04.transform, 0.75f, 2.4f);
            serve.Customer_Happy = Sprite2D("TutorialCustomerHappy", tutorial.Tutorial_04.transform, 0.75f, 2.4f, false).gameObject;
            serve._Mask = Sprite2D("Tutorial04Mask", tutorial.Tutorial_04.transform, 0, 0).gameObject;

            // Character choice: two sprites each for icons, chef fights and rival fights, a label
            // using text number 15, and buttons picking 0 on the left and 1 on the right.
            var choice = Img("CharaterChoise", hud, 0, 0, false).gameObject.Add<CharaterChoiseCtrl>();
            choice.IconImage = Sprs("ChefIcon", 2);
            choice.FightImage = Sprs("ChefFight", 2);
            choice.FightNpcImage = Sprs("RivalFight", 2);
            Label("CharaterChoiseText", choice.transform, 15, 0, 2);
            Btn("Charater0", choice.transform, () => choice.CharaterPick(0), -1, 0);
            Btn("Charater1", choice.transform, () => choice.CharaterPick(1), 1, 0);
            tutorial.CharaterChoise = choice.gameObject;
        }
    }
}
