/*
 * Builds two small scenes in code. Frist puts an IntroCtrl under a canvas and gives it three story
 * images, hidden fade and white overlays, seven hidden text rows and a touch button. It then
 * creates the FristScene object and hands it the intro. Load builds a LoadingCtrl with a slider
 * and a transparent fade image on the same canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static class FirstScenes
    {
        /// <summary>FristScene: the intro story on the first run.</summary>
        public static void Frist()
        {
            MainCamera(0, 0, -10, 5);
            var canvas = Ui("Canvas", null).transform;
            var intro = Ui("Intro", canvas, 0, 0, false).Add<IntroCtrl>();
            intro.Image01 = Img("Image01", intro.transform);
            intro.Image02 = Img("Image02", intro.transform);
            intro.Image03 = Img("Image03", intro.transform);
            // Images 2 and 3 start fully transparent, while Image01 stays visible.
            intro.Image02.color = intro.Image03.color = new Color(1, 1, 1, 0);
            intro.FadeImage = Img("FadeImage", intro.transform, 0, 0, false);
            intro.FadeImage.color = Color.black;
            intro.WhiteImage = Img("WhiteImage", intro.transform, 0, 0, false);
            var texts = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                // Rows step up by 0.5 from y -3, so row 7 sits at y 0. Each row holds a child
                // named Text.
                texts[i] = Ui("Image01_Text_0" + (i + 1), intro.transform, 0, -3 + i * 0.5f, false);
                Txt("Text", texts[i].transform);
            }
            intro.Image01_Text_01 = texts[0]; intro.Image01_Text_02 = texts[1]; intro.Image01_Text_03 = texts[2]; intro.Image01_Text_04 = texts[3];
            intro.Image01_Text_05 = texts[4]; intro.Image01_Text_06 = texts[5]; intro.Image01_Text_07 = texts[6];
            intro.ButtonObj = Img("TouchButton", intro.transform, 0, -4).gameObject;
            intro.ButtonObj.Add<IntroButtonFadeCtrl>();

            // Created last, once the intro it references is fully wired.
            Go("FristScene", null).Add<FristScene>().Intro = intro.gameObject;
        }

        /// <summary>LoadScene: the loading bar before GameScene.</summary>
        public static void Load()
        {
            MainCamera(0, 0, -10, 5);
            var canvas = Ui("Canvas", null).transform;
            var loading = Ui("Loading", canvas).Add<LoadingCtrl>();
            // The loading bar and fade are siblings of Loading on the canvas, not its children.
            loading.Slid = Ui("LoadingBar", canvas, 0, -3).Add<Slider>();
            loading.Fade = Img("Fade", canvas);
            loading.Fade.color = new Color(0, 0, 0, 0);
        }
    }
}
