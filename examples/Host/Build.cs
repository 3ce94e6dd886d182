/*
 * Static helpers that build scene objects in code. Go makes a GameObject at a local position under
 * a parent, and Ui does the same with a RectTransform. The Image, Text, Button, SpriteRenderer and
 * collider helpers are layered on those two. When no sprite is given, the image and sprite helpers
 * create a blank texture named after the object. Button helpers attach a plain Action to onClick.
 * Blank fills a script's unassigned public Sprite and AudioClip fields by reflection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Small builders for scene objects: blank sprites, clips and fonts named after their role.</summary>
    public static class Build
    {
        /// <summary>
        /// The object is created with the given component types and parented with
        /// worldPositionStays false, so x and y are local to the parent. Active state is set last,
        /// after the position.
        /// </summary>
        public static GameObject Go(string name, Transform parent, float x = 0, float y = 0, bool active = true, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            go.SetActive(active);
            return go;
        }

        public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, bool active = true) => Go(name, parent, x, y, active, typeof(RectTransform));

        public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

        /// <summary>
        /// The texture size is truncated to int, but the rect uses the float size and a centred
        /// pivot, so Spr("A") gives a 100x100 rect pivoted at (0.5, 0.5).
        /// </summary>
        public static Sprite Spr(string name, float w = 100, float h = 100) => Sprite.Create(new Texture2D((int)w, (int)h) { name = name }, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
        /// <summary>
        /// Textures are numbered from 1, so Sprs("Pan", 3) makes textures named Pan1, Pan2 and
        /// Pan3.
        /// </summary>
        public static Sprite[] Sprs(string name, int count) { var s = new Sprite[count]; for (int i = 0; i < count; i++) s[i] = Spr(name + (i + 1)); return s; }
        /// <summary>
        /// A one-sample mono clip at 44100 Hz, not streamed; only its name carries meaning.
        /// </summary>
        public static AudioClip Clip(string name) => AudioClip.Create(name, 1, 1, 44100, false);

        public static Image Img(string name, Transform parent, float x = 0, float y = 0, bool active = true, Sprite sprite = null)
        {
            var img = Ui(name, parent, x, y, active).Add<Image>();
            // A null sprite is replaced by a blank one whose texture takes the object's name.
            img.sprite = sprite ?? Spr(name);
            return img;
        }

        public static Text Txt(string name, Transform parent, float x = 0, float y = 0, bool active = true, string text = "")
        {
            var t = Ui(name, parent, x, y, active).Add<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A UI button: the host's click calls what the scene's button would call.</summary>
        public static Button Btn(string name, Transform parent, Action onClick, float x = 0, float y = 0, bool active = true)
        {
            // Built on Img, so every button also has an Image with a blank sprite. A null onClick
            // adds no listener, leaving the caller to attach one later through OnClick.
            var b = Img(name, parent, x, y, active).gameObject.Add<Button>();
            if (onClick != null) b.onClick.AddListener(() => onClick());
            return b;
        }

        public static void OnClick(this GameObject go, Action onClick)
        {
            // An existing Button is reused; otherwise one is added. Each call adds another
            // listener, so calling twice on one object runs both actions per click.
            var b = go.GetComponent<Button>() ?? go.Add<Button>();
            b.onClick.AddListener(() => onClick());
        }

        public static SpriteRenderer Sprite2D(string name, Transform parent, float x, float y, bool active = true, string sprite = null)
        {
            var r = Go(name, parent, x, y, active).Add<SpriteRenderer>();
            r.sprite = Spr(sprite ?? name);
            return r;
        }

        /// <summary>
        /// Trigger defaults to true. A non-null tag replaces the object's tag, and Unity throws if
        /// that tag is not defined in the project.
        /// </summary>
        public static BoxCollider2D Box(this GameObject go, float w, float h, bool trigger = true, string tag = null)
        {
            var c = go.Add<BoxCollider2D>();
            c.size = new Vector2(w, h);
            c.isTrigger = trigger;
            if (tag != null) go.tag = tag;
            return c;
        }

        /// <summary>Fills a script's empty sprite and clip fields with blanks named after the field.</summary>
        public static T Blank<T>(T script)
        {
            // GetFields() with no flags returns public fields only. Each null Sprite field gets
            // Spr(field name) and each null AudioClip field gets Clip(field name); fields already
            // set are left alone.
            foreach (var f in script.GetType().GetFields())
                if (f.GetValue(script) == null && f.FieldType == typeof(Sprite)) f.SetValue(script, Spr(f.Name));
                else if (f.GetValue(script) == null && f.FieldType == typeof(AudioClip)) f.SetValue(script, Clip(f.Name));
            return script;
        }

        public static Camera MainCamera(float x, float y, float z, float size)
        {
            // Created unparented at local (x, y), then moved to (x, y, z) in world space. The
            // MainCamera tag is what Camera.main looks up.
            var cam = Go("Main Camera", null, x, y).Add<Camera>();
            cam.transform.position = new Vector3(x, y, z);
            cam.gameObject.tag = "MainCamera";
            cam.orthographicSize = size;
            return cam;
        }
    }
}
