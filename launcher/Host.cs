// The host's part of the player: the typed commands of the start and what `show` prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using com.cloud.sdk.controls;
using IXTADOR.KTAdSdk;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Launcher
{
    /// <summary>
    /// Commands, one a line: wait S | tap PATH | drag FROM TO (TO "-": nothing) | swipe DX DY [S] |
    /// back | focus off|on | quit | ad ok|fail | sdk NAME | show [PATH] | # comment.
    /// PATH is a /-separated tail of a hierarchy path ("(Clone)" may be left out); the first active
    /// match in hierarchy order is taken (PATH#N: the Nth).
    /// </summary>
    public class Host
    {
        /// <summary>
        /// The save folder: Boot creates it and hands it to Application.persistentDataPath.
        /// </summary>
        readonly string data;
        /// <summary>
        /// Receives the error lines from Execute and the tree that show prints.
        /// </summary>
        readonly TextWriter output;
        /// <summary>
        /// Program stops reading commands as soon as this is true. It is set by the quit command
        /// and also by Application.quitting, so a quit started inside the game ends the loop too.
        /// </summary>
        public bool Quit;

        public Host(string data, TextWriter output)
        {
            this.data = data;
            this.output = output;
        }

        /// <summary>Loads the first scene as the player would at start.</summary>
        public void Boot()
        {
            // The engine is reset before the data folder, the quitting hook and the scenes are set
            // up.
            Engine.Reset();
            // CreateDirectory does nothing when the folder already exists, so booting again on an
            // old save keeps it.
            Directory.CreateDirectory(data);
            Application.persistentDataPath = data;
            Application.quitting += () => Quit = true;
            Scenes.Register();
        }

        public void Execute(string line)
        {
            // A null separator splits on any whitespace, and RemoveEmptyEntries drops the runs
            // between words, so "  tap   A/B " gives ["tap", "A/B"].
            string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines are skipped, and so is any line whose first word starts with "#",
            // whether written "#note" or "# note".
            if (w.Length == 0 || w[0].StartsWith("#")) return;
            try
            {
                switch (w[0])
                {
                    // Seconds become 60 frames each: "wait 0.5" runs 30 frames and "wait 2" runs
                    // 120.
                    case "wait": Engine.Step((int)Math.Round(Number(w[1]) * 60)); break;
                    case "tap": Tap(Find(w[1])); break;
                    // A TO of "-" passes null, which Drag turns into a point far off screen.
                    case "drag": Drag(Find(w[1]), w[2] == "-" ? null : Find(w[2])); break;
                    // With no third word the swipe lasts 0.5 seconds.
                    case "swipe": Swipe(Number(w[1]), Number(w[2]), w.Length > 3 ? Number(w[3]) : 0.5f); break;
                    case "back": SDKController.Back(); break;
                    // Only "on" sends true; every other word, "off" included, sends false.
                    case "focus": Engine.Broadcast("OnApplicationFocus", w[1] == "on"); break;
                    // Quit is also set directly, so the loop ends after this line whatever
                    // Application.Quit does.
                    case "quit": Application.Quit(); Quit = true; break;
                    // Any word other than "ok" makes the next ad fail.
                    case "ad": SDKController.AdOk = w[1] == "ok"; break;
                    // Enum.Parse throws ArgumentException for a name that ButtonType lacks, so the
                    // catch below reports it.
                    case "sdk": IDispatchBehavior.Dispatch((ButtonType)Enum.Parse(typeof(ButtonType), w[1])); break;
                    case "show": Show(w.Length > 1 ? Find(w[1]) : null); break;
                    default: throw new ArgumentException("unknown command");
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                // A missing word makes w[1] throw IndexOutOfRangeException, which is printed as
                // "missing argument"; other messages are printed as they are. Exceptions of any
                // other type leave Execute.
                output.WriteLine("error: " + line.Trim() + ": " + (e is IndexOutOfRangeException ? "missing argument" : e.Message));
            }
        }

        /// <summary>
        /// The invariant culture reads "0.5" the same on any system locale. Bad text throws
        /// FormatException, which Execute reports.
        /// </summary>
        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        // ------------------------------------------------------------ finding objects

        static string Bare(string name) { return name.EndsWith("(Clone)") ? name.Substring(0, name.Length - 7) : name; }

        /// <summary>
        /// Walks from the last part to the first while climbing from t to its parents. Each part
        /// must equal the object's name, or that name with "(Clone)" removed. For example
        /// ["Panel","OkBtn"] matches Canvas/Panel(Clone)/OkBtn. A path with more parts than t has
        /// ancestors fails once t becomes null.
        /// </summary>
        static bool Matches(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != parts[i] && Bare(t.name) != parts[i]) return false;
            return true;
        }

        public static GameObject Lookup(string path)
        {
            // "PATH#N": the Nth active match (items cloned from one template share a name).
            int hash = path.LastIndexOf('#'), n = 1;
            // The index must come after a non-empty path. If the tail is not a number, TryParse
            // leaves n at 0 and the path is kept whole, so "A#x" is searched literally. "Item#3"
            // searches for "Item" and skips two matches.
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n)) path = path.Substring(0, hash);
            // Leading and trailing slashes are ignored: "/Canvas/Btn/" gives ["Canvas","Btn"].
            string[] parts = path.Trim('/').Split('/');
            // Matches are counted in the order AllObjects yields them. An n of 0 or less is
            // treated as 1.
            return Engine.AllObjects(false).Where(g => Matches(g.transform, parts)).Skip(Math.Max(n, 1) - 1).FirstOrDefault();
        }

        static GameObject Find(string path)
        {
            GameObject g = Lookup(path);
            // The message becomes Execute's "error: ... no active object PATH" line.
            if (g == null) throw new ArgumentException("no active object " + path);
            return g;
        }

        // ------------------------------------------------------------ pointer and touches

        static Vector2 ScreenOf(GameObject g)
        {
            Vector3 p = g.transform.position;
            // Treats the world position as an offset from the screen centre. On a 1080x1920
            // screen, an object at (0,0) is pressed at (540,960).
            return new Vector2(p.x + Screen.width / 2f, p.y + Screen.height / 2f);
        }

        /// <summary>As Unity's event system: the first object from the target upwards that handles the event.</summary>
        static GameObject Handler<T>(GameObject g)
        {
            // Climbs from the target to its root. An object counts only if at least one of its T
            // components is active and enabled.
            for (Transform t = g.transform; t != null; t = t.parent)
                if (t.GetComponents<T>().Any(h => ((Behaviour)(object)h).isActiveAndEnabled)) return t.gameObject;
            return null;
        }

        /// <summary>As Unity's ExecuteEvents: a handler's exception is logged and the event goes on.</summary>
        static void Send<T>(GameObject handler, Action<T> call)
        {
            // When no object in the chain handles the event, nothing is sent.
            if (handler == null) return;
            // Every enabled handler on the object is called. One that throws is logged and the
            // others still run.
            foreach (T h in handler.GetComponents<T>())
                if (((Behaviour)(object)h).isActiveAndEnabled)
                    try { call(h); }
                    catch (Exception e) { Debug.LogException(e); }
        }

        void Tap(GameObject target)
        {
            Vector2 at = ScreenOf(target);
            Input.mousePosition = at;
            // Down, up and click all happen in the same frame, with no Engine.Step between them.
            PointerEventData e = new PointerEventData { position = at, pressPosition = at, pointerEnter = target };
            GameObject down = Handler<IPointerDownHandler>(target);
            e.pointerPress = down;
            Send<IPointerDownHandler>(down, h => h.OnPointerDown(e));
            // The up handler is searched separately from the down handler, so the two can be
            // different objects.
            Send<IPointerUpHandler>(Handler<IPointerUpHandler>(target), h => h.OnPointerUp(e));
            GameObject click = Handler<IPointerClickHandler>(target);
            // pointerPress is pointed at the click handler just before the click, having held the
            // down handler until then.
            e.pointerPress = click;
            Send<IPointerClickHandler>(click, h => h.OnPointerClick(e));
        }

        void Drag(GameObject from, GameObject to)
        {
            // With no drop target the pointer ends at (-1000,-1000) and pointerEnter stays null.
            Vector2 start = ScreenOf(from), end = to == null ? new Vector2(-1000, -1000) : ScreenOf(to);
            // Only this object gets OnDrag. It is the nearest drag handler, or failing that the
            // nearest begin-drag handler.
            GameObject dragged = Handler<IDragHandler>(from) ?? Handler<IBeginDragHandler>(from);
            PointerEventData e = new PointerEventData { position = start, pressPosition = start, pointerEnter = to, pointerDrag = dragged };
            Input.mousePosition = start;
            Send<IPointerDownHandler>(Handler<IPointerDownHandler>(from), h => h.OnPointerDown(e));
            Send<IBeginDragHandler>(Handler<IBeginDragHandler>(from), h => h.OnBeginDrag(e));
            const int steps = 10;
            // Ten moves, one frame each. Going from (100,0) to (200,0), each step has delta (10,0)
            // and positions 110 through 200.
            for (int i = 1; i <= steps; i++)
            {
                Vector2 p = Vector2.Lerp(start, end, i / (float)steps);
                e.delta = p - e.position;
                e.position = p;
                Input.mousePosition = p;
                Send<IDragHandler>(dragged, h => h.OnDrag(e));
                Engine.Step(1);
            }
            // End-drag and pointer-up go to handlers above the start object, not the target.
            Send<IEndDragHandler>(Handler<IEndDragHandler>(from), h => h.OnEndDrag(e));
            Send<IPointerUpHandler>(Handler<IPointerUpHandler>(from), h => h.OnPointerUp(e));
        }

        /// <summary>One finger moving dx, dy pixels over the given seconds, through Input.touches.</summary>
        void Swipe(float dx, float dy, float seconds)
        {
            // At least one frame. For example "swipe 0 300" takes 30 frames of (0,10) each.
            int frames = Math.Max(1, (int)Math.Round(seconds * 60));
            // The finger starts at the horizontal centre, a third of the screen height up.
            Vector2 pos = new Vector2(Screen.width / 2f, Screen.height / 3f), step = new Vector2(dx / frames, dy / frames);
            // The gesture spans frames+2 frames: one Began, the Moved frames, then one Ended.
            Input.touches = new[] { new Touch { position = pos, phase = TouchPhase.Began } };
            Engine.Step(1);
            for (int i = 0; i < frames; i++)
            {
                pos += step;
                Input.touches = new[] { new Touch { position = pos, deltaPosition = step, phase = TouchPhase.Moved } };
                // The mouse position follows the finger, for code that reads the mouse instead of
                // touches.
                Input.mousePosition = pos;
                Engine.Step(1);
            }
            Input.touches = new[] { new Touch { position = pos, phase = TouchPhase.Ended } };
            Engine.Step(1);
            // Touches are emptied after the Ended frame, so later frames see no finger.
            Input.touches = new Touch[0];
        }

        // ------------------------------------------------------------ show

        void Show(GameObject root)
        {
            // With no path, every root from AllObjects is printed. ToArray takes the list before
            // printing starts.
            IEnumerable<GameObject> tops = root != null ? new[] { root } : Engine.AllObjects(false).Where(g => g.transform.parent == null);
            foreach (GameObject g in tops.ToArray()) Print(g, 0);
        }

        void Print(GameObject g, int depth)
        {
            // Indents two spaces per level of depth.
            StringBuilder s = new StringBuilder(new string(' ', depth * 2)).Append(g.name);
            Text text = g.GetComponent<Text>();
            // Newlines are escaped so each object stays on one output line.
            if (text != null && text.enabled) s.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            Image image = g.GetComponent<Image>();
            if (image != null && image.enabled)
            {
                if (image.sprite != null) s.Append(" sprite=").Append(image.sprite.name);
                // A fill of 1 is left out; others are printed with up to two decimals, so 0.333
                // shows as "0.33".
                if (image.fillAmount != 1) s.Append(" fill=").Append(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            }
            Button button = g.GetComponent<Button>();
            if (button != null) s.Append(button.interactable ? " [button]" : " [button off]");
            Toggle toggle = g.GetComponent<Toggle>();
            if (toggle != null) s.Append(toggle.isOn ? " [on]" : " [off]");
            Slider slider = g.GetComponent<Slider>();
            if (slider != null) s.Append(" value=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            foreach (AudioSource a in g.GetComponents<AudioSource>().Where(a => a.isPlaying)) s.Append(" playing=").Append(a.clip.name);
            output.WriteLine(s);
            // Only children that are activeSelf are printed; an inactive child hides its whole
            // subtree. The starting object is printed even when it is inactive.
            for (int i = 0; i < g.transform.childCount; i++)
                if (g.transform.GetChild(i).gameObject.activeSelf) Print(g.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}
