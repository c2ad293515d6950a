// The start program's console: the stand-in for the screen and the mouse. Lines come from standard
// input (read on a background thread, so the frame loop never blocks) or from a script file, and
// run between frames, one line per gap between two frames:
//   click PATH        the UI toolkit's press, release and click messages to the object at PATH
//   type PATH TEXT    sets the UIInput value of the object at PATH (TEXT: the rest of the line)
//   mouse X Y         the pointer position (screen pixels, y from the bottom)
//   key NAME          a key tap (down next frame, up the frame after), NAME as Input.GetKey takes it
//   wait SECONDS      runs frames for that long before the next line
//   tree [PATH]       the active objects below PATH (or all roots), indented, with their label
//                     texts, sprite names and input values
//   quit              Application.Quit
// PATH is a hierarchy path such as "UI Root/Resolution/GuestPanel": the first part a root object
// (else any active object of that name), the rest names children step by step. The console only
// finds what is there: it makes no placeholder for a path that misses.
// Empty lines and lines starting with '#' are skipped. At the end of the input (the script file, or
// standard input closed) the program quits. Execute runs one line and returns what it printed
// (the line echoed after "> ", then a tree or what went wrong), so tests can drive the console
// without standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Host
{
    public class HostConsole
    {
        readonly ConcurrentQueue<string> m_Lines = new ConcurrentQueue<string>();
        volatile bool m_EndOfInput;
        bool m_QuitAtEnd;
        int m_QuitFrames = -1;

        /// <summary>Where Pump prints what the commands print (standard output by default).</summary>
        public TextWriter Output { get; set; } = System.Console.Out;

        /// <summary>True once the input ended and every line of it has run.</summary>
        public bool Finished => m_EndOfInput && m_Lines.IsEmpty;

        // ---------------- input ----------------

        /// <summary>Reads the lines of a script file; at its end the program quits.</summary>
        public void ReadScript(string path)
        {
            foreach (var l in File.ReadAllLines(path)) m_Lines.Enqueue(l);
            m_EndOfInput = true;
            m_QuitAtEnd = true;
        }

        /// <summary>Reads lines from `reader` on a background thread; at its end the program quits.</summary>
        public void ReadInBackground(TextReader reader)
        {
            m_QuitAtEnd = true;
            var t = new Thread(() =>
            {
                try
                {
                    string l;
                    while ((l = reader.ReadLine()) != null) m_Lines.Enqueue(l);
                }
                catch (Exception) { }
                m_EndOfInput = true;
            });
            t.IsBackground = true;
            t.Name = "console input";
            t.Start();
        }

        /// <summary>Queues a line as if it had been read.</summary>
        public void Enqueue(string line) { m_Lines.Enqueue(line); }

        /// <summary>
        /// Called by the frame loop between two frames: runs the next waiting line (one per gap).
        /// At the end of the input it asks the game to quit; if the game cancels that quit (the hall
        /// shows its exit box, a game routes it to its back button), the loop is stopped a few frames
        /// later.
        /// </summary>
        public void Pump()
        {
            if (m_QuitFrames >= 0)
            {
                if (m_QuitFrames-- == 0 && Engine.IsRunning)
                {
                    Write("(the game cancelled the quit; stopping at the end of the input)\n");
                    Engine.Stop();
                }
                return;
            }
            if (m_Lines.TryDequeue(out var line))
            {
                // the echo first, so that what the command sets off prints below it
                string echo = Echo(line);
                if (echo.Length == 0) return;
                Write(echo);
                Write(Run(line.Trim()));
                return;
            }
            if (m_EndOfInput && m_QuitAtEnd)
            {
                Application.Quit();
                m_QuitFrames = 3;
            }
        }

        void Write(string s)
        {
            if (string.IsNullOrEmpty(s)) return;
            Output.Write(s);
            Output.Flush();
        }

        // ---------------- commands ----------------

        /// <summary>Runs one console line and returns the text it printed: the line echoed after
        /// "> ", then what the command printed (a tree, or what went wrong).</summary>
        public string Execute(string line)
        {
            string echo = Echo(line);
            if (echo.Length == 0) return "";
            return echo + Run(line.Trim());
        }

        static string Echo(string line)
        {
            string l = (line ?? "").Trim();
            if (l.Length == 0 || l[0] == '#') return "";
            return "> " + l + "\n";
        }

        string Run(string l)
        {
            string cmd = l, rest = "";
            int sp = l.IndexOfAny(new[] { ' ', '\t' });
            if (sp > 0) { cmd = l.Substring(0, sp); rest = l.Substring(sp + 1).Trim(); }
            try
            {
                switch (cmd.ToLowerInvariant())
                {
                    case "click": return Click(rest);
                    case "type": return Type(rest);
                    case "mouse": return Mouse(rest);
                    case "key": return Key(rest);
                    case "wait": return Wait(rest);
                    case "tree": return Tree(rest);
                    case "quit": Application.Quit(); return "";
                    default: return "unknown command: " + cmd + " (click, type, mouse, key, wait, tree, quit)\n";
                }
            }
            catch (Exception e)
            {
                return cmd + ": " + e.Message + "\n";
            }
        }

        string Click(string path)
        {
            var go = Resolve(path, out string err);
            if (go == null) return "click: " + err + "\n";
            if (!go.activeInHierarchy) return "click: " + path + " is not active\n";
            // the toolkit's camera only hits enabled colliders: a disabled button takes no click
            var colliders = go.GetComponents<BoxCollider>();
            if (colliders.Length > 0 && !colliders[0].enabled)
                return "click: " + path + " has its collider switched off\n";
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return "";
        }

        string Type(string args)
        {
            // the path may hold spaces ("UI Root/..."): the text is what follows the longest
            // prefix that names an object
            var words = args.Split(' ');
            for (int n = words.Length; n >= 1; n--)
            {
                string path = string.Join(" ", words, 0, n);
                var go = Resolve(path, out _);
                if (go == null) continue;
                string text = string.Join(" ", words, n, words.Length - n);
                // as the screen shows it: a placeholder (scene content) answers with its input
                // field, an object the code made has one or not
                UIInput input = go.GetComponent<UIInput>();
                if (input == null) return "type: " + path + " has no UIInput\n";
                input.value = text;
                return "";
            }
            return "type: no object at the start of \"" + args + "\" (type PATH TEXT)\n";
        }

        static string Mouse(string args)
        {
            var p = args.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length != 2) return "mouse X Y\n";
            float x = float.Parse(p[0], CultureInfo.InvariantCulture);
            float y = float.Parse(p[1], CultureInfo.InvariantCulture);
            Input.SetMousePosition(x, y);
            return "";
        }

        static string Key(string name)
        {
            if (name.Length == 0) return "key NAME\n";
            var k = Input.KeyFromName(name);
            Input.PressKey(k);
            return "";
        }

        static string Wait(string args)
        {
            float s = float.Parse(args, CultureInfo.InvariantCulture);
            if (s > 0) Engine.RunFor(s);
            return "";
        }

        string Tree(string path)
        {
            var sb = new StringBuilder();
            if (path.Length == 0)
            {
                foreach (var r in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
                    if (r != null && r.activeInHierarchy && r.transform.parent == null) Dump(r, 0, sb);
                if (sb.Length == 0) sb.Append("(no active objects)\n");
                return sb.ToString();
            }
            var go = Resolve(path, out string err);
            if (go == null) return "tree: " + err + "\n";
            if (!go.activeInHierarchy) return "tree: " + path + " is not active\n";
            Dump(go, 0, sb);
            return sb.ToString();
        }

        static void Dump(GameObject go, int depth, StringBuilder sb, string name = null)
        {
            sb.Append(' ', depth * 2).Append(name ?? go.name);
            foreach (var l in go.GetComponents<UILabel>()) sb.Append("  label=\"").Append(OneLine(l.text)).Append('"');
            foreach (var s in go.GetComponents<UISprite>()) sb.Append("  sprite=").Append(s.spriteName);
            foreach (var i in go.GetComponents<UIInput>()) sb.Append("  input=\"").Append(OneLine(i.value)).Append('"');
            sb.Append('\n');
            var t = go.transform;
            var seen = new Dictionary<string, int>();
            for (int i = 0; i < t.childCount; i++)
            {
                var c = t.GetChild(i).gameObject;
                if (c == null || !c.activeInHierarchy) continue;
                // the Nth of several active children of one name shows as "name#N", as a path takes it
                seen.TryGetValue(c.name, out int n);
                seen[c.name] = ++n;
                Dump(c, depth + 1, sb, n > 1 ? c.name + "#" + n : null);
            }
        }

        static string OneLine(string s) => (s ?? "").Replace("\r", "").Replace("\n", "\\n");

        // ---------------- paths ----------------

        /// <summary>
        /// The object at a hierarchy path: the first part a root (an active one first), else any
        /// active object of that name (GameObject.Find); then child by child, an active child first;
        /// "name#N" is the Nth active child of that name, as tree shows it. Makes nothing: a miss is null.
        /// </summary>
        public static GameObject Resolve(string path, out string error)
        {
            error = null;
            var parts = new List<string>();
            foreach (var p in (path ?? "").Split('/')) if (p.Length > 0) parts.Add(p);
            if (parts.Count == 0) { error = "no path"; return null; }
            var roots = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
            GameObject cur = null;
            foreach (var r in roots) if (r != null && r.transform.parent == null && r.name == parts[0] && r.activeInHierarchy) { cur = r; break; }
            if (cur == null) foreach (var r in roots) if (r != null && r.transform.parent == null && r.name == parts[0]) { cur = r; break; }
            if (cur == null) cur = FindActiveByName(roots, parts[0]);
            if (cur == null) { error = "no object named " + parts[0]; return null; }
            for (int i = 1; i < parts.Count; i++)
            {
                var next = Child(cur.transform, parts[i], 0);
                int hash = parts[i].LastIndexOf('#');
                if (next == null && hash > 0 && int.TryParse(parts[i].Substring(hash + 1), out int nth) && nth > 0)
                    next = Child(cur.transform, parts[i].Substring(0, hash), nth);
                if (next == null)
                {
                    error = "no " + parts[i] + " below " + string.Join("/", parts.GetRange(0, i));
                    return null;
                }
                cur = next.gameObject;
            }
            return cur;
        }

        /// <summary>The child named name: the nth active one, or (nth 0) an active one first.</summary>
        static Transform Child(Transform t, string name, int nth)
        {
            Transform found = null;
            for (int k = 0; k < t.childCount; k++)
            {
                var c = t.GetChild(k);
                if (c.name != name) continue;
                if (c.gameObject.activeInHierarchy) { if (nth <= 1) return c; nth--; }
                else if (found == null && nth == 0) found = c;
            }
            return found;
        }

        static GameObject FindActiveByName(GameObject[] roots, string name)
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Length - 1; i >= 0; i--) if (roots[i] != null && roots[i].activeInHierarchy) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (t.name == name) return t.gameObject;
                for (int k = t.childCount - 1; k >= 0; k--)
                    if (t.GetChild(k).gameObject.activeInHierarchy) stack.Push(t.GetChild(k));
            }
            return null;
        }
    }
}
