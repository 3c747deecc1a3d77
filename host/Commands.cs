// The player's input, one command a line: time, UI handlers, clicks, touches, contacts, focus and a look at the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Commands
    {
        /// <summary>
        /// Printed for "help" and after every unknown command, so a new command needs both a case
        /// in Execute and an entry here.
        /// </summary>
        const string Help = "commands: run <seconds> | call <object> <method> [arg] | click <object> | touch down|drag|up <object> <x> <y> | hit <tag> | focus on|off | show | quit";

        // Runs one command; false once the player quits.
        public static bool Execute(string line)
        {
            // An empty or all-blank line splits to no words and is ignored without any output.
            List<string> words = Split(line);
            if (words.Count == 0) return true;
            // Only CommandError is caught and printed; any other exception leaves Execute and goes
            // to its caller.
            try
            {
                // Commands match the first word exactly and case-sensitively, so "Run" counts as
                // unknown.
                switch (words[0])
                {
                    case "quit": return false;
                    case "help": Say(Help); break;
                    case "run": Run(words); break;
                    case "call": Call(words); break;
                    case "click": Click(words); break;
                    case "touch": Touch(words); break;
                    case "hit": Hit(words); break;
                    case "focus": Focus(words); break;
                    case "show": Say(Show()); break;
                    default: Say("error: unknown command '" + words[0] + "'; " + Help); break;
                }
            }
            catch (CommandError e) { Say("error: " + e.Message); }
            return true;
        }

        /// <summary>
        /// Thrown for every mistake in a command; Execute prints its message after "error: " and
        /// the session goes on.
        /// </summary>
        class CommandError : Exception { public CommandError(string m) : base(m) { } }

        static void Say(string s) { EngineHost.Output(s); }

        /// <summary>
        /// Splits on whitespace outside double quotes and drops the quotes themselves: call "Start
        /// Panel" Show gives the three words call, Start Panel and Show.
        /// </summary>
        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char ch in line.Trim())
            {
                // Starting a word at a quote turns "" into an empty word instead of nothing.
                if (ch == '"') { quoted = !quoted; word = word ?? new StringBuilder(); }
                else if (char.IsWhiteSpace(ch) && !quoted) { if (word != null) words.Add(word.ToString()); word = null; }
                else (word = word ?? new StringBuilder()).Append(ch);
            }
            // An unclosed quote is not an error: the rest of the line becomes the last word.
            if (word != null) words.Add(word.ToString());
            return words;
        }

        /// <summary>
        /// Only a minimum is checked; words beyond count are ignored by every command.
        /// </summary>
        static void Need(List<string> words, int count, string usage)
        {
            if (words.Count < count) throw new CommandError("usage: " + usage);
        }

        static float Number(string s)
        {
            // The invariant culture makes "0.5" parse the same under any machine locale;
            // NumberStyles.Float also accepts an exponent such as 1e-3.
            if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) throw new CommandError("'" + s + "' is not a number");
            return f;
        }

        // An active object by name; the newest one where several share it, or with "name#n" the n-th active one
        // of that name, counted from 0 in scene order.
        public static GameObject Find(string name)
        {
            // A missing '#', a '#' at index 0 or a suffix that is not an integer leaves the whole
            // string as the name, so "#2" and "a#b" are looked up literally; "Coin#1" becomes the
            // name Coin with n = 1.
            int hash = name.LastIndexOf('#'), n;
            if (hash <= 0 || !int.TryParse(name.Substring(hash + 1), out n)) n = -1;
            else name = name.Substring(0, hash);
            List<GameObject> active = EngineHost.SceneObjects().Where(g => g.name == name && g.activeInHierarchy).ToList();
            // With n = -1 the first test always holds, so any match returns the last one. With n =
            // 2 and two active matches the test fails and the next line reports that only 2 exist.
            if (active.Count > n && active.Count > 0) return active[n >= 0 ? n : active.Count - 1];
            if (active.Count > 0) throw new CommandError("only " + active.Count + " active objects are named '" + name + "'");
            // This second scan only tells an inactive object from a missing one in the message.
            if (EngineHost.SceneObjects().Any(g => g.name == name)) throw new CommandError("'" + name + "' is not active");
            throw new CommandError("no object named '" + name + "'");
        }

        static void Run(List<string> words)
        {
            Need(words, 2, "run <seconds>");
            // The number is passed on as given; its sign is not checked here.
            EngineHost.Run(Number(words[1]));
        }

        // A UI handler, as a button's inspector listener calls it.
        static void Call(List<string> words)
        {
            Need(words, 3, "call <object> <method> [arg]");
            GameObject go = Find(words[1]);
            // Components are tried in GetComponents order, and the first one with a fitting method
            // is the only one called.
            foreach (Component c in go.GetComponents<Component>())
            {
                // At most one argument is passed, words[3]; any words after it are ignored.
                int given = words.Count > 3 ? 1 : 0;
                // A method fits when its required parameters are no more than the words given and
                // it has room for them. For Foo(int a, bool b = false), "call X Foo 3" fits and
                // gets (3, false), while "call X Foo" does not fit.
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == words[2] && x.GetParameters().Count(p => !p.HasDefaultValue) <= given && x.GetParameters().Length >= given);
                if (m == null) continue;
                // The word is converted with the invariant culture to the first parameter's type;
                // every other parameter gets its default. A failed conversion throws from
                // Convert.ChangeType, not as a CommandError.
                object[] args = m.GetParameters().Select((p, i) => i < given ? Convert.ChangeType(words[3], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
                EngineHost.Guard(() => m.Invoke(c, args));
                return;
            }
            // The message ends in "(arg)" when an argument was given, naming the form that was
            // searched for.
            throw new CommandError("'" + words[1] + "' has no public method " + words[2] + (words.Count > 3 ? "(arg)" : "()"));
        }

        static void Click(List<string> words)
        {
            Need(words, 2, "click <object>");
            Button button = Find(words[1]).GetComponent<Button>();
            if (button == null) throw new CommandError("'" + words[1] + "' is not a button");
            // A disabled, non-interactable or listener-less button gets a message, not an error,
            // because the command itself was well formed.
            if (!button.enabled || !button.interactable) { Say("'" + words[1] + "' does not respond"); return; }
            if (button.onClick.ListenerCount == 0) { Say("'" + words[1] + "' has no listener: nothing happens"); return; }
            button.onClick.Invoke();
        }

        // Pointer events on an object, as the event system sends them to its handlers.
        static void Touch(List<string> words)
        {
            Need(words, 5, "touch down|drag|up <object> <x> <y>");
            // The object and both numbers are checked before the phase word, so "touch sideways
            // Foo 1 2" first reports a missing Foo.
            GameObject go = Find(words[2]);
            Vector3 position = new Vector3(Number(words[3]), Number(words[4]), 0);
            PointerEventData data = new PointerEventData { position = position };
            data.pointerCurrentRaycast.gameObject = go;
            switch (words[1])
            {
                case "down":
                    // EngineHost.SetPointer gets 1 for down, 0 for drag and -1 for up, always
                    // before the handler is sent.
                    EngineHost.SetPointer(position, 1);
                    Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
                    break;
                case "drag":
                    EngineHost.SetPointer(position, 0);
                    Send<IDragHandler>(go, h => h.OnDrag(data));
                    break;
                case "up":
                    EngineHost.SetPointer(position, -1);
                    Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                    break;
                default: throw new CommandError("touch takes down, drag or up");
            }
        }

        // To the nearest handler at or above the object, as the event system bubbles.
        static void Send<T>(GameObject go, Action<T> send) where T : class
        {
            // Walks from the object up through its parents; on each level only the first component
            // implementing T is a candidate, and only one handler in the whole chain is called.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T handler = t.GetComponents<Component>().OfType<T>().FirstOrDefault();
                if (handler == null) continue;
                EngineHost.Guard(() => send(handler));
                return;
            }
            // A chain with no handler is reported as a message, not thrown.
            Say("'" + go.name + "' has no " + typeof(T).Name);
        }

        // The flying ball touches the object of that tag it is heading for: a trigger contact, or a
        // collision that enters and exits, reported to both sides in one physics frame.
        static void Hit(List<string> words)
        {
            Need(words, 2, "hit <tag>");
            // The last active object with either ball controller is taken, matching Find's rule
            // that the newest of several wins.
            GameObject ball = EngineHost.SceneObjects().LastOrDefault(g => g.activeInHierarchy
                && (g.GetComponent<ShootBallController>() != null || g.GetComponent<NewShootBallController>() != null));
            if (ball == null) throw new CommandError("no ball in flight");
            Collider2D own = ball.GetComponent<Collider2D>();
            if (own == null || !own.enabled) throw new CommandError("the ball's collider is off");
            Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
            // The heading is the body's velocity; without a Rigidbody2D it is zero and Aim falls
            // back to plain distance.
            Vector3 heading = body != null ? (Vector3)body.velocity : Vector3.zero;
            // Candidates are other active objects with exactly this tag and an enabled Collider2D,
            // the first one on each object; OrderBy is stable, so equal scores keep scene order.
            Collider2D other = EngineHost.SceneObjects()
                .Where(g => g != ball && g.activeInHierarchy && g.tag == words[1])
                .Select(g => g.GetComponent<Collider2D>()).Where(c => c != null && c.enabled)
                .OrderBy(c => Aim(ball.transform.position, heading, c.transform.position)).FirstOrDefault();
            if (other == null) throw new CommandError("nothing tagged '" + words[1] + "' to touch");
            // The contact is a trigger contact when either side is a trigger; each side receives
            // the other side's collider.
            if (own.isTrigger || other.isTrigger)
            {
                EngineHost.Raise(other.gameObject, "OnTriggerEnter2D", own);
                EngineHost.Raise(ball, "OnTriggerEnter2D", other);
            }
            else
            {
                // Both enters are raised before both exits, so the contact has begun on both sides
                // before it ends on either.
                EngineHost.Raise(other.gameObject, "OnCollisionEnter2D", new Collision2D(own));
                EngineHost.Raise(ball, "OnCollisionEnter2D", new Collision2D(other));
                EngineHost.Raise(other.gameObject, "OnCollisionExit2D", new Collision2D(own));
                EngineHost.Raise(ball, "OnCollisionExit2D", new Collision2D(other));
            }
            // The step runs once, after every message has been raised.
            EngineHost.Step();
        }

        static float Aim(Vector3 from, Vector3 heading, Vector3 to)
        {
            Vector3 d = to - from;
            // The angle in degrees times 10000 outweighs the distance. Target A at 5° and 800 away
            // scores 50800; B straight ahead and 2000 away scores 2000, so B is chosen though A is
            // nearer.
            return heading == Vector3.zero ? d.magnitude : Vector3.Angle(heading, d) * 10000 + d.magnitude;
        }

        static void Focus(List<string> words)
        {
            Need(words, 2, "focus on|off");
            // Anything but "on" or "off" is rejected; "on" sends pause false then focus true,
            // "off" sends pause true then focus false, the pause message always first.
            bool on = words[1] == "on";
            if (!on && words[1] != "off") throw new CommandError("focus takes on or off");
            EngineHost.Broadcast("OnApplicationPause", !on);
            EngineHost.Broadcast("OnApplicationFocus", on);
        }

        // The active panels with their visible texts, the gold and the current level.
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            // Only the first root canvas in scene order is read, and of it only the direct
            // children whose names end in "Panel".
            GameObject canvas = EngineHost.SceneObjects().FirstOrDefault(g => g.transform.parent == null && g.GetComponent<Canvas>() != null);
            if (canvas != null)
                foreach (Transform panel in canvas.transform)
                {
                    if (!panel.gameObject.activeInHierarchy || !panel.name.EndsWith("Panel")) continue;
                    sb.AppendLine("[" + panel.name + "]");
                    // GetComponentsInChildren skips inactive objects by default, so hidden texts
                    // are left out; empty texts are skipped, and newlines are escaped so each text
                    // stays on one output line.
                    foreach (Text text in panel.GetComponentsInChildren<Text>())
                        if (text.text.Length > 0) sb.AppendLine("  " + text.name + ": " + text.text.Replace("\n", "\\n"));
                }
            GameManager gm = GameManager.Instance;
            // The level is shown counted from 1 beside its raw index: currentLevel 0 prints
            // "current level: 1 (index 0)". Without a GameManager instance the gold line is left
            // out.
            if (gm != null) sb.Append("gold: " + gm.GoldCount + "   current level: " + (gm.currentLevel + 1) + " (index " + gm.currentLevel + ")");
            // TrimEnd drops the last line break; with no canvas and no manager the result is an
            // empty string.
            return sb.ToString().TrimEnd();
        }
    }
}
