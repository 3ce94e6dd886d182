/*
 * Drives the built scenes from text commands. Run splits a line and dispatches to waiting,
 * clicking a named button, tapping or dragging at world points, pressing a key, printing the
 * scene, or quitting. A press sets a touch at the screen point the main camera maps it to. In the
 * Began phase it also invokes the last active Button whose enabled 2D collider contains the point.
 * Each action is followed by Engine.Frame calls so the scene runs between steps. Screen lists
 * every active object, indented by depth, with its world position and what it shows, using
 * invariant number formats.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The player's commands: what a finger and the back key do, and what the screen shows.</summary>
    public static class Commands
    {
        /// <summary>
        /// Parsing uses the invariant culture, so "0.5" reads the same whatever the machine's
        /// locale.
        /// </summary>
        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>Runs one command line; false when the line is not a command.</summary>
        public static bool Run(string line)
        {
            // Empty entries are dropped, so repeated spaces between arguments do no harm.
            var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank or all-space line counts as handled and does nothing.
            if (a.Length == 0) return true;
            switch (a[0])
            {
                case "wait": Engine.Run(F(a[1])); return true;
                // A missing or inactive button is only reported; the line still counts as a
                // command.
                case "click": if (!Click(a[1])) Console.WriteLine("no active button " + a[1]); return true;
                case "tap": Tap(F(a[1]), F(a[2])); return true;
                case "drag": Drag(F(a[1]), F(a[2]), F(a[3]), F(a[4])); return true;
                // Enum.Parse is case-sensitive and throws on an unknown name, so "key Escape"
                // works but "key escape" does not.
                case "key": Input.SetKey(Enum.Parse<KeyCode>(a[1])); Engine.Frame(); return true;
                case "screen": Console.Write(Screen()); return true;
                case "quit": Engine.QuitNow(); return true;
                default: return false;
            }
        }

        /// <summary>Presses the UI button NAME, if it is active in the hierarchy.</summary>
        public static bool Click(string name)
        {
            // Matches the exact name among objects active in the hierarchy and takes the first one
            // with an enabled Button. Same-named objects without a Button are skipped, so they
            // cannot hide the button.
            var button = Engine.AllObjects().Where(g => g.name == name && g.activeInHierarchy)
                .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
            if (button == null) return false;
            // Listeners are invoked directly, without checking interactable. One frame then runs
            // so their effects are in place before the next command.
            button.onClick.Invoke();
            Engine.Frame();
            return true;
        }

        /// <summary>
        /// Without a main camera, the world point is used as the screen point unchanged.
        /// </summary>
        static Vector2 ToScreen(float x, float y) => Camera.main == null ? new Vector2(x, y) : (Vector2)Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));

        /// <summary>A press at a world point: the touch, the mouse, and a button whose collider is there.</summary>
        static void Press(float x, float y, TouchPhase phase)
        {
            Input.SetTouch(ToScreen(x, y), phase);
            // Only Began can click a button; Moved and Ended only update the touch.
            if (phase != TouchPhase.Began) return;
            // Of all matching objects, the last one in AllObjects order is the one clicked.
            var hit = Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<Button>() != null && g.GetComponent<Collider2D>() is Collider2D c && c.enabled && c.OverlapPoint(new Vector2(x, y)))
                .Select(g => g.GetComponent<Button>()).LastOrDefault();
            hit?.onClick.Invoke();
        }

        public static void Tap(float x, float y)
        {
            Press(x, y, TouchPhase.Began); Engine.Frame();
            Press(x, y, TouchPhase.Ended); Engine.Frame();
        }

        public static void Drag(float x1, float y1, float x2, float y2)
        {
            Press(x1, y1, TouchPhase.Began); Engine.Frame();
            // Ten Moved steps at equal fractions. For a drag from (0, 0) to (1, 2), step 1 is at
            // (0.1, 0.2) and step 10 lands on (1, 2) before Ended is sent there.
            for (int i = 1; i <= 10; i++) { Press(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10, TouchPhase.Moved); Engine.Frame(); }
            Press(x2, y2, TouchPhase.Ended); Engine.Frame();
        }

        /// <summary>The active objects in hierarchy order: name, position, and what they show.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var go in Engine.AllObjects().Where(g => g.activeInHierarchy))
            {
                int depth = 0;
                // Depth counts ancestors: a root has depth 0, and each level adds two spaces of
                // indent.
                for (var t = go.transform.parent; t != null; t = t.parent) depth++;
                var p = go.transform.position;
                // World position with at most two decimals, for example (1.5, -3.3).
                sb.Append(new string(' ', depth * 2)).Append(go.name).Append(FormattableString.Invariant($" ({p.x:0.##}, {p.y:0.##})"));
                if (go.GetComponent<Text>() is Text t2 && t2.enabled) sb.Append(" \"").Append(t2.text).Append('"');
                // Fill is printed only below 1, so a quarter-filled image shows fill=0.25 while a
                // full one shows just its sprite name.
                if (go.GetComponent<Image>() is Image i && i.enabled && i.sprite != null) sb.Append(" [").Append(i.sprite.name).Append(']').Append(i.fillAmount < 1 ? FormattableString.Invariant($" fill={i.fillAmount:0.##}") : "");
                if (go.GetComponent<SpriteRenderer>() is SpriteRenderer r && r.enabled && r.sprite != null) sb.Append(" [").Append(r.sprite.name).Append(']');
                // The slider value is printed even when the Slider component is disabled.
                if (go.GetComponent<Slider>() is Slider s) sb.Append(FormattableString.Invariant($" slider={s.value:0.##}"));
                sb.Append('\n');
            }
            return sb.ToString();
        }
    }
}
