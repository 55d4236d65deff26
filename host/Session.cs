/*
 * Drives one game run from text commands: the constructor builds the scene and runs one frame,
 * Execute parses a line, acts, advances a frame and returns a report, and Dispose quits the
 * engine. Type.Method commands first look for buttons whose persistent onClick calls match the
 * target, method and typed arguments and press the first clickable one; only then do they call the
 * public method by reflection, with arguments parsed from text. The shown dictionary keeps each
 * Text's last visible content between calls, so Changes reports only what differs since the
 * previous report.
 */
using System;
using Object = UnityEngine.Object;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// One run of the game: builds the scene, runs frames and carries out the player's commands.
///   Type[#n].Method [args]   a click on the button wired to that method of the n-th Type
///   Type[#n].field = value   typing into that component's Slider or InputField
///   click NAME               a click on the button of that name (one wired to the engine, say)
///   wait SECONDS | pause | resume | show | quit
/// After each command it tells what changed on screen: Texts, sounds, opened addresses, logs and
/// errors.
/// </summary>
public class Session : IDisposable
{
    /// <summary>
    /// setPattern is tried before clickPattern, because a line such as Foo.bar = 5 also matches
    /// clickPattern, with "= 5" taken as arguments.
    /// </summary>
    static readonly Regex setPattern = new Regex(@"^(\w+)(?:#(\d+))?\.(\w+)\s*=\s*(.*)$");
    static readonly Regex clickPattern = new Regex(@"^(\w+)(?:#(\d+))?\.(\w+)(?:\s+(.*))?$");

    /// <summary>
    /// Last visible text per Text component, null while it was hidden; read and rewritten only by
    /// Changes.
    /// </summary>
    readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public bool Ended
    {
        get { return Engine.quitRequested; }
    }

    public Session(Settings settings)
    {
        Scene.Build(settings);
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Quit();
    }

    public List<string> Execute(string line)
    {
        line = line.Trim();
        List<string> output = new List<string>();
        if (line.Length == 0)
        {
            return output;
        }
        string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        Match m;
        if (line == "quit")
        {
            Engine.quitRequested = true;
            return output;
        }
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            Engine.Run(seconds);
        }
        else if (line == "pause" || line == "resume")
        {
            Engine.Pause(line == "pause");
            Engine.Frame();
        }
        else if (line == "show")
        {
            // show lists every visible non-empty Text as it is now and returns before Changes, so
            // it neither updates shown nor drains the engine records.
            foreach (Text t in Scene.All<Text>())
            {
                if (Visible(t) && t.text.Length > 0)
                {
                    output.Add(Name(t) + ": " + Flat(t.text));
                }
            }
            return output;
        }
        else if (words[0] == "click" && words.Length == 2)
        {
            ClickByName(words[1], output);
            Engine.Frame();
        }
        else if ((m = setPattern.Match(line)).Success)
        {
            TypeInto(m, output, m.Groups[4].Value);
            Engine.Frame();
        }
        else if ((m = clickPattern.Match(line)).Success)
        {
            Click(m, output);
            Engine.Frame();
        }
        else
        {
            output.Add("unknown command: " + line + " (Type.Method [args], Type.field = value, click BUTTON, wait SECONDS, pause, resume, show, quit)");
            return output;
        }
        output.AddRange(Changes());
        return output;
    }

    Component Find(Match m, List<string> output)
    {
        string typeName = m.Groups[1].Value;
        // Numbering is 1-based and defaults to 1 without #n; Foo#2 with three active Foo picks the
        // second in Scene.All order.
        int n = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
        // Numbered among those on screen (active); only when none is active, among all of them.
        List<Component> found = new List<Component>();
        List<Component> active = new List<Component>();
        foreach (Component c in Scene.All<Component>())
        {
            if (c.GetType().Name == typeName)
            {
                found.Add(c);
                if (c.gameObject.activeInHierarchy)
                {
                    active.Add(c);
                }
            }
        }
        if (active.Count > 0)
        {
            found = active;
        }
        if (found.Count == 0)
        {
            output.Add("no " + typeName + " in the scene");
            return null;
        }
        if (n < 1 || n > found.Count)
        {
            output.Add(typeName + "#" + n + ": there are " + found.Count);
            return null;
        }
        return found[n - 1];
    }

    void Click(Match m, List<string> output)
    {
        Component target = Find(m, output);
        if (target == null)
        {
            return;
        }
        string method = m.Groups[3].Value;
        string[] args = SplitArgs(m.Groups[4].Success ? m.Groups[4].Value : string.Empty);
        List<Button> wired = new List<Button>();
        foreach (Button b in Scene.All<Button>())
        {
            foreach (PersistentCall call in b.onClick.persistentCalls)
            {
                // A button is taken once even if several of its calls match; with no typed
                // arguments, SameArgs accepts any wired arguments.
                if (call.target == target && call.methodName == method && SameArgs(call.arguments, args) && !wired.Contains(b))
                {
                    wired.Add(b);
                }
            }
        }
        if (wired.Count > 0)
        {
            Press(wired, output);
            return;
        }
        // No button of the scene is wired to it: the click goes to the method itself.
        foreach (MethodInfo mi in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
        {
            object[] values;
            // Overloads are tried in GetMethods order; the first whose parameters accept the typed
            // arguments is invoked and the rest are skipped.
            if (mi.Name != method || !Parse(mi.GetParameters(), args, out values))
            {
                continue;
            }
            Engine.Guard(delegate
            {
                // Invoking an iterator method does not run its body, so a returned IEnumerator is
                // started as a coroutine on the target to take effect.
                object result = mi.Invoke(mi.IsStatic ? null : target, values);
                if (result is IEnumerator)
                {
                    ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
                }
            });
            return;
        }
        output.Add(m.Groups[1].Value + " has no public method " + method + " taking (" + string.Join(" ", args) + ")");
    }

    void ClickByName(string name, List<string> output)
    {
        List<Button> named = new List<Button>();
        foreach (Button b in Scene.All<Button>())
        {
            // Matching is by exact GameObject name; all same-named buttons are collected and Press
            // clicks the first clickable one.
            if (b.name == name)
            {
                named.Add(b);
            }
        }
        if (named.Count == 0)
        {
            output.Add("no button " + name + " in the scene");
            return;
        }
        Press(named, output);
    }

    /// <summary>Clicks the first of the buttons a player can click now.</summary>
    static void Press(List<Button> buttons, List<string> output)
    {
        foreach (Button b in buttons)
        {
            if (b.isActiveAndEnabled && b.interactable && Visible(b))
            {
                Engine.Guard(delegate { b.Click(); });
                return;
            }
        }
        output.Add(buttons[0].name + " cannot be clicked now");
    }

    void TypeInto(Match m, List<string> output, string value)
    {
        Component target = Find(m, output);
        if (target == null)
        {
            return;
        }
        FieldInfo f = target.GetType().GetField(m.Groups[3].Value, BindingFlags.Public | BindingFlags.Instance);
        object control = f == null ? null : f.GetValue(target);
        Slider slider = control as Slider;
        InputField input = control as InputField;
        float number;
        // A Slider field with a non-number value gets the error message rather than any fallback.
        if (slider != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            // Setting value clamps it to the slider's range, rounds it when wholeNumbers is on and
            // fires onValueChanged, so listeners such as BuyIndustryController.OnCountChanged run.
            Engine.Guard(delegate { slider.value = number; });
        }
        else if (input != null)
        {
            Engine.Guard(delegate { input.text = value; });
        }
        else
        {
            output.Add(m.Groups[1].Value + "." + m.Groups[3].Value + " is no Slider or InputField (or the value is no number)");
        }
    }

    static string[] SplitArgs(string text)
    {
        List<string> list = new List<string>();
        // Quoted arguments keep their spaces and lose the quotes: a "b c" d gives the three
        // arguments a, b c and d.
        foreach (Match a in Regex.Matches(text, "\"([^\"]*)\"|(\\S+)"))
        {
            list.Add(a.Groups[1].Success ? a.Groups[1].Value : a.Groups[2].Value);
        }
        return list.ToArray();
    }

    static bool SameArgs(object[] wired, string[] typed)
    {
        // No typed arguments matches any wired call; otherwise the counts must agree and each
        // wired argument is compared as text, a Unity object by its name, so a wired GameObject
        // named Game.pageGoods matches the typed word Game.pageGoods.
        if (typed.Length == 0)
        {
            return true;
        }
        if (wired == null || wired.Length != typed.Length)
        {
            return false;
        }
        for (int i = 0; i < typed.Length; i++)
        {
            Object o = wired[i] as Object;
            string s = o != null ? o.name : Convert.ToString(wired[i], CultureInfo.InvariantCulture);
            if (s != typed[i])
            {
                return false;
            }
        }
        return true;
    }

    static bool Parse(ParameterInfo[] ps, string[] args, out object[] values)
    {
        values = new object[ps.Length];
        int required = 0;
        foreach (ParameterInfo p in ps)
        {
            if (!p.IsOptional && p.ParameterType != typeof(PointerEventData))
            {
                required++;
            }
        }
        // For (int a, string b = "x") one or two arguments pass; zero or three are rejected.
        if (args.Length < required || args.Length > ps.Length)
        {
            return false;
        }
        int next = 0;
        for (int i = 0; i < ps.Length; i++)
        {
            System.Type t = ps[i].ParameterType;
            if (t == typeof(PointerEventData))
            {
                values[i] = new PointerEventData();
                continue;
            }
            if (next >= args.Length)
            {
                // Parameters past the typed arguments take their declared defaults; the required
                // count above means only optional ones get here.
                values[i] = ps[i].DefaultValue;
                continue;
            }
            object v = ParseOne(t, args[next++]);
            if (v == null)
            {
                return false;
            }
            values[i] = v;
        }
        // Every typed argument must be used: for (PointerEventData e, int a), two typed arguments
        // pass the count check but fill only one slot, so this returns false.
        return next == args.Length;
    }

    static object ParseOne(System.Type t, string s)
    {
        // Any conversion exception is swallowed and ends in null, which Parse treats as no match.
        try
        {
            if (t == typeof(string))
            {
                return s;
            }
            if (t.IsEnum)
            {
                return Enum.Parse(t, s, true);
            }
            if (t == typeof(bool) || t.IsPrimitive || t == typeof(decimal))
            {
                // "true" gives a bool and "3" an int, but "3.5" for an int throws and so yields
                // null.
                return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            }
            // Unity objects and interfaces are looked up by GameObject name: the GameObject
            // itself, or its first component of the parameter type; the first same-named object
            // that has one wins.
            if (typeof(Object).IsAssignableFrom(t) || t.IsInterface)
            {
                foreach (GameObject go in Scene.AllObjects())
                {
                    if (go.name != s)
                    {
                        continue;
                    }
                    if (t == typeof(GameObject))
                    {
                        return go;
                    }
                    Component c = go.GetComponent(t);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        return null;
    }

    /// <summary>Texts that changed on screen, then what the game played, opened, logged or threw.</summary>
    public List<string> Changes()
    {
        List<string> output = new List<string>();
        foreach (Text t in Scene.All<Text>())
        {
            string now = Visible(t) ? t.text : null;
            string before;
            shown.TryGetValue(t, out before);
            // A Text seen for the first time with empty text is not reported, and one that becomes
            // hidden is stored as null without a line, so it is reported again once shown.
            if (now != null && now != before && !(before == null && now.Length == 0))
            {
                output.Add(Name(t) + ": " + Flat(now));
            }
            shown[t] = now;
        }
        foreach (Record r in Engine.TakeRecords())
        {
            output.Add(r.ToString());
        }
        return output;
    }

    /// <summary>Shown when active and not hidden by a zero scale on the way to the root.</summary>
    public static bool Visible(Component c)
    {
        if (!((Behaviour)c).isActiveAndEnabled)
        {
            return false;
        }
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            // Only x and y are checked, so a zero z scale still counts as visible.
            if (t.localScale.x == 0f || t.localScale.y == 0f)
            {
                return false;
            }
        }
        return true;
    }

    static string Flat(string text)
    {
        // Carriage returns are dropped first so a CRLF gives a single " | " and each Text reports
        // on one line.
        return text.Replace("\r", string.Empty).Replace("\n", " | ");
    }

    /// <summary>The object's name; inside a copy of a prefab, numbered as the commands number it.</summary>
    public static string Name(Component c)
    {
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            // The innermost clone on the way up is used; a clone with no parent is skipped because
            // numbering needs its siblings.
            if (!t.name.EndsWith("(Clone)") || t.parent == null)
            {
                continue;
            }
            string baseName = t.name.Substring(0, t.name.Length - "(Clone)".Length);
            int k = 0;
            // k counts same-named siblings up to and including this one, so the third Coin(Clone)
            // under a parent becomes Coin#3.
            for (int i = 0; i <= t.GetSiblingIndex(); i++)
            {
                if (t.parent.GetChild(i).name == t.name)
                {
                    k++;
                }
            }
            // A component on the clone itself adds nothing; a descendant whose name starts with
            // the base name keeps the rest, so Coin.label under the first Coin(Clone) gives
            // Coin#1.label, and any other name is appended after a slash.
            string own = t == c.transform ? string.Empty : (c.name.StartsWith(baseName) ? c.name.Substring(baseName.Length) : "/" + c.name);
            return baseName + "#" + k + own;
        }
        return c.name;
    }
}
