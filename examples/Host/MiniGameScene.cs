/*
 * Builds the burger stacking scene in code and wires each created object into fields of one
 * MiniGameMng or of the component that uses it. The manager is made right after the camera because
 * every later step stores objects in its fields or passes its methods as button handlers.
 * Ingredient templates, the pan guide, plate, floor bar, top piece and dust are world objects;
 * score, fade, result popup and screenshot card sit under one UI canvas.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    /// <summary>MiniGame: the burger stacking game, with the swinging pan, the plate, the floor bar and the popups.</summary>
    public static class MiniGameScene
    {
        /// <summary>
        /// Makes one template per number: the template and its sprite share the name "Ingredient"
        /// plus the number, and it gets a Rigidbody2D, a Box call with the "Food" argument, and
        /// MiniGameObjCtrl.
        /// </summary>
        static GameObject Ingredient(int number)
        {
            var go = Engine.Prefab("Ingredient" + number);
            go.Add<SpriteRenderer>().sprite = Spr("Ingredient" + number);
            go.Add<Rigidbody2D>();
            go.Box(1.5f, 0.4f, false, "Food");
            go.Add<MiniGameObjCtrl>();
            return go;
        }

        public static void Build()
        {
            var camera = MainCamera(0, 3.4f, -15.5f, 9);
            var mng = Go("MiniGameMng", null).Add<MiniGameMng>();
            mng.GameCamera = camera.gameObject;
            // Range(1, 12) passes the numbers 1 to 12, so PrefapList[0] is Ingredient1 and
            // PrefapList[11] is Ingredient12; the array index is the number minus one.
            mng.PrefapList = Enumerable.Range(1, 12).Select(Ingredient).ToArray();

            var controller = new RuntimeAnimatorController { name = "MiniPan" };
            // Hangs the FoodCreate event on the Mini_Pan_Turn clip at 0.05 of this controller,
            // which reaches the pan through GuideMove.AnimatorController.
            controller.AddEvent("Mini_Pan_Turn", 0.05f, "FoodCreate");
            var guide = Sprite2D("Pan", camera.transform, 0, 4.1f).gameObject;
            guide.Add<Animator>();
            var move = guide.Add<GuideMove>();
            move.Mng = move.MiniGameManager = mng;
            move.AnimatorController = controller;
            move.FristPanImg = Spr("MiniPan");
            mng.Guide = guide;
            // PanFood is a child of the guide, 0.6 below it, so it follows the guide's transform.
            mng.PanFood = Go("PanFood", guide.transform, 0, -0.6f);

            Sprite2D("Plate", null, 0, 0).gameObject.Box(2, 0.3f, false, "Food");
            mng.GameEndBar = Sprite2D("FloorBar", null, 0, -2).gameObject;
            mng.GameEndBar.Box(40, 1, false, "Finish");
            mng.BurgerBrade = Sprite2D("BurgerTop", null, 0, 8, false).gameObject;
            mng.BurgerBrade.Add<Rigidbody2D>();
            mng.BurgerBrade.Box(1.5f, 0.4f, false);
            mng.BurgerBrade.Add<MiniBurgerTop>();
            mng.Dust = Sprite2D("Dust", null, 0, 0).gameObject;
            var dust = mng.Dust.Add<DustMoveCtrl>();
            dust.PosX = guide.transform;
            // The dust takes its two reference transforms from the pan guide and the floor bar.
            dust.PosY = mng.GameEndBar.transform;

            var ui = Ui("Canvas", null).transform;
            mng.ScoreText = Txt("Score", ui, 0, 11);
            mng.FadeImg = Img("Fade", ui);
            mng.FadeImg.color = Color.black;

            var popup = Img("PopUp", ui, 0, 4, false).gameObject.Add<MiniGamePopUpTextCtrl>();
            popup.MiniGameManager = mng;
            popup.ClearSize = Txt("ClearSize", popup.transform, 0, 1);
            popup.ClearTalk = Txt("ClearTalk", popup.transform, 0, 0.5f);
            popup.IconImage = Img("Icon", popup.transform, 0, 2);
            popup.WinImage = Spr("MiniWin");
            popup.LoseImage = Spr("MiniLose");
            // The end button calls mng.MiniGameEndButton, and its label text is a child of the
            // button, kept in popup.BttText.
            var end = Btn("MiniGameEnd", popup.transform, mng.MiniGameEndButton, 0, -1);
            popup.BttText = Txt("MiniGameEndText", end.transform);
            mng.MovieButton = Btn("MovieRetry", popup.transform, mng.MovieReStart, -1.5f, -1).GetComponent<Image>();
            mng.MovieButtonImage_On = Spr("RetryOn");
            mng.MovieButtonImage_Off = Spr("RetryOff");
            Btn("ScreenShotButton", popup.transform, mng.ScreenShot_Start, 1.5f, -1);
            mng.PopUp = popup.gameObject;

            mng.cScreenShot = Go("ScreenShotCtrl", ui).Add<ScreenShotCtrl>();
            var card = Img("ScreenShot", ui, 0, 4, false).gameObject.Add<ScreenProdCtrl>();
            card.ResourceData = mng.cScreenShot;
            card.date = Txt("ScreenShotDate", card.transform, 0, -2);
            card.ScreenShotImg = Ui("ScreenShotImage", card.transform).Add<RawImage>();
            card.ScreenShotProdImg = Ui("ScreenShotFlash", card.transform, 0, 0, false).Add<RawImage>();
            card.Fade = Img("ScreenShotFade", card.transform, 0, 0, false).gameObject;
            Btn("ScreenShotClose", card.transform, mng.ScreenShot_End, 0, -3);
            mng.ScreenShot = card.gameObject;
        }
    }
}
