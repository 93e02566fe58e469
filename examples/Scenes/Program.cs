// The start: does the engine's part. It builds a scene in code, starts it as Unity loads a scene,
// then runs its frames from commands typed one a line on standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Scenes
{
    public static class Program
    {
        /// <summary>
        /// Returns 2 with a usage line when the first argument names no scene, and 0 once the input
        /// is used up or a quit is requested; PlayerPrefs are saved only on that normal end.
        /// </summary>
        public static int Main(string[] args)
        {
            string scene = args.Length > 0 ? args[0] : "";
            Action build = scene == "game" ? GameScene.Build : scene == "addons" ? AddonsScene.Build : (Action)null;
            if (build == null)
            {
                Console.Error.WriteLine("usage: Scenes game|addons < commands");
                return 2;
            }
            // BeginScene empties the engine and holds back messages, so the scripts built next get
            // Awake and OnEnable only at EndScene, when every object of the scene already exists.
            Engine.BeginScene();
            build();
            Engine.EndScene();
            Run(Console.In);
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>Carries out each command until the end of input or Application.Quit.</summary>
        static void Run(TextReader input)
        {
            string line;
            // The quit flag is checked before each read, so lines after a quit are left unread.
            while (!Application.quitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped, so a command file can carry
                // notes.
                if (line == "" || line.StartsWith("#")) continue;
                // A bad command of one of the listed kinds prints an error and the next line still
                // runs; any other exception is not caught here and ends the program.
                try { Execute(line); }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is OverflowException || e is IndexOutOfRangeException)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
        }

        static void Execute(string line)
        {
            // Runs of spaces count as one separator, so w holds only words and w[0] is the
            // command.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // rest(i) joins the words from index i with single spaces, e.g. the words gui, Start,
            // Game give rest(1) = "Start Game".
            string rest(int i) => string.Join(" ", w.Skip(i));
            switch (w[0])
            {
                case "frames":
                    // frames N runs N frames at Engine.Frame's default step and stops early once a
                    // script requests quit; a GUI click that no control took is reported after
                    // each frame.
                    int n = int.Parse(w[1], CultureInfo.InvariantCulture);
                    for (int i = 0; i < n && !Application.quitRequested; i++)
                    {
                        Engine.Frame();
                        if (GUI.missedClick != null) Console.WriteLine("error: no gui control took \"" + GUI.missedClick + "\"");
                    }
                    break;
                // A command whose guard fails, such as key with only two words, falls through to
                // the default case and is reported as unknown.
                case "key" when w.Length == 3 && (w[2] == "down" || w[2] == "up"):
                    Input.SetKey(w[1], w[2] == "down");
                    break;
                case "mouse" when w.Length == 4:
                    // move passes null as the button state, down passes true and up false; any
                    // other word throws.
                    bool? button = w[3] == "down" ? true : w[3] == "up" ? false : w[3] == "move" ? null
                        : throw new ArgumentException("mouse takes down, move or up");
                    Input.SetMouse(Number(w[1]), Number(w[2]), button);
                    break;
                case "send" when w.Length >= 3:
                    // As an NGUI event delegate does: the method is called even on an inactive object.
                    GameObject target = FindLeading(w, 1, out int m);
                    MonoBehaviour[] scripts = target.GetComponents<MonoBehaviour>();
                    // This check makes a method that no script has into an error instead of
                    // silence; the message then goes to every script, and those without the method
                    // do nothing.
                    if (!scripts.Any(mb => Engine.Method(mb.GetType(), w[m]) != null))
                        throw new ArgumentException("SendMessage " + w[m] + " has no receiver on " + target.name);
                    foreach (MonoBehaviour mb in scripts)
                        Engine.Message(mb, w[m]);
                    break;
                case "set" when w.Length >= 4:
                    // Two words are kept back for COMPONENT.MEMBER and a value: with set Big Rock
                    // Rigidbody.mass 2, next starts at 3, finds "Big Rock", k = 3 and the value is
                    // rest(4) = "2".
                    GameObject edited = FindLeading(w, 2, out int k);
                    Set(edited, w[k], rest(k + 1));
                    break;
                case "gui" when w.Length >= 2:
                    GUI.Click(rest(1));
                    break;
                // This case must stay before the plain show case: bare show lists the text of
                // enabled labels on active objects and then the controls in GUI.lastControls, with
                // newlines flattened to spaces.
                case "show" when w.Length == 1:
                    foreach (GameObject g in Engine.AllObjects().Where(g => g.activeInHierarchy))
                        foreach (UILabel label in g.GetComponents<UILabel>().Where(l => l.enabled))
                            Console.WriteLine(g.name + ": " + label.text.Replace("\n", " "));
                    foreach (string control in GUI.lastControls) Console.WriteLine("gui: " + control.Replace("\n", " "));
                    break;
                case "show":
                    // The rest of the line is one name, so names with spaces need no quotes.
                    Show(Find(rest(1)));
                    break;
                case "prefs":
                    // Values go through Format, so strings show quoted and floats rounded.
                    foreach (var p in PlayerPrefs.All())
                        Console.WriteLine(p.Key + " = " + Format(p.Value));
                    break;
                default:
                    throw new ArgumentException("unknown command: " + line);
            }
        }

        /// <summary>
        /// Invariant culture is used, so 0.5 parses the same under any system locale.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// Where Engine.Find gives null, this throws an ArgumentException, which Run prints as an
        /// error.
        /// </summary>
        static GameObject Find(string name) => Engine.Find(name) ?? throw new ArgumentException("no object named " + name);

        /// <summary>The object named by the longest run of words from w[1] on that leaves at least
        /// `after` words; next is the index of the word after the name.</summary>
        static GameObject FindLeading(string[] w, int after, out int next)
        {
            // The loop counts down from the longest candidate, so a shorter name that is a prefix
            // of a longer one wins only when the longer one is not found; when none is found, the
            // error shows the longest candidate.
            for (next = w.Length - after; next > 1; next--)
                if (Engine.Find(string.Join(" ", w, 1, next - 1)) is GameObject g) return g;
            throw new ArgumentException("no object named " + string.Join(" ", w, 1, w.Length - 1 - after));
        }

        /// <summary>What an inspector edit or a slider drag does: COMPONENT.MEMBER set to VALUE.</summary>
        static void Set(GameObject go, string path, string value)
        {
            string[] p = path.Split('.');
            if (p.Length != 2) throw new ArgumentException("set takes COMPONENT.MEMBER");
            // The component is matched by its short type name; when there are several of that
            // type, the first is edited.
            Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == p[0])
                ?? throw new ArgumentException(go.name + " has no " + p[0]);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            // A public instance field is tried before a property of the same name; private members
            // cannot be set.
            MemberInfo m = (MemberInfo)c.GetType().GetField(p[1], flags) ?? c.GetType().GetProperty(p[1], flags)
                ?? throw new ArgumentException(p[0] + " has no " + p[1]);
            Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
            // The value is parsed before anything is written, so a bad value leaves the member
            // unchanged.
            object v = Parse(type, value);
            if (m is FieldInfo field) field.SetValue(c, v); else ((PropertyInfo)m).SetValue(c, v);
        }

        static object Parse(Type type, string s)
        {
            if (type == typeof(string)) return s;
            // Enum names match without regard to case, so slowmo sets SLOWMO.
            if (type.IsEnum) return Enum.Parse(type, s, true);
            if (type == typeof(bool)) return bool.Parse(s);
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                // This accepts (1, 2, 3) or 1,2; a missing z becomes 0 and a Vector2 drops z,
                // while fewer than two numbers throws IndexOutOfRangeException, which Run reports.
                float[] n = s.Trim('(', ')').Split(',').Select(x => Number(x.Trim())).ToArray();
                var v = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                return type == typeof(Vector3) ? v : (object)(Vector2)v;
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                // None clears a reference; any other name must be a scene object, and for a
                // component type that object must have one.
                if (s == "None") return null;
                GameObject g = Find(s);
                return type == typeof(GameObject) ? g : g.GetComponent(type) ?? throw new ArgumentException(s + " has no " + type.Name);
            }
            // Anything else, such as an int, goes through Convert with invariant culture.
            return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        /// <summary>The object's active state and position, and its components' public members.</summary>
        static void Show(GameObject go)
        {
            // The middle part tells a self-active object under an inactive parent apart from one
            // turned off itself.
            Console.WriteLine(string.Format("{0} ({1}) position {2} rotation {3} layer {4}", go.name,
                go.activeInHierarchy ? "active" : go.activeSelf ? "active, parent inactive" : "inactive", go.transform.position, go.transform.eulerAngles, go.layer));
            // Transform is left out because its position and rotation are already in the header
            // line.
            foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                var parts = new List<string>();
                if (c is Behaviour b) parts.Add("enabled=" + b.enabled);
                foreach (MemberInfo m in Members(c.GetType()))
                {
                    object v = m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c);
                    parts.Add(m.Name + "=" + Format(v));
                }
                Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", parts));
            }
        }

        /// <summary>
        /// Only members declared by the script's own classes are listed, not those of Object,
        /// Component, Behaviour or MonoBehaviour; obsolete fields, write-only properties and
        /// indexers, which need an argument to read, are skipped.
        /// </summary>
        static IEnumerable<MemberInfo> Members(Type t)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            bool own(MemberInfo m) => m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(Component)
                && m.DeclaringType != typeof(Behaviour) && m.DeclaringType != typeof(MonoBehaviour);
            IEnumerable<MemberInfo> fields = t.GetFields(flags).Where(f => own(f) && !f.IsDefined(typeof(ObsoleteAttribute)));
            IEnumerable<MemberInfo> props = t.GetProperties(flags).Where(p => own(p) && p.CanRead && p.GetIndexParameters().Length == 0);
            return fields.Concat(props);
        }

        static string Format(object v)
        {
            switch (v)
            {
                case null: return "None";
                // A material gets its description only when Describe returns text; otherwise it
                // falls to the next case and shows just its name.
                case Material m when m && m.Describe() != "": return m.name + " {" + m.Describe() + "}";
                // A destroyed object tests false and shows as None, as a cleared reference does.
                case UnityEngine.Object o: return o ? o.name : "None";
                // Floats get three decimals at most, and a value that rounds to 0 prints as 0, so
                // -0.0001 gives 0 rather than -0, while 1.23456 gives 1.235.
                case float f: return (Math.Round(f, 3) == 0 ? 0f : f).ToString("0.###", CultureInfo.InvariantCulture);
                // Newlines are escaped so each member stays on one output line.
                case string s: return "\"" + s.Replace("\n", "\\n") + "\"";
                case System.Collections.IList list when !(v is string):
                    // Lists and arrays are formatted element by element through this same method.
                    return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }
    }
}
