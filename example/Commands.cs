// The host's commands: what a player does (taps, swipes, keys, waiting) and what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs text commands against the running game. Taps, field and property calls, key presses and
/// swipes go into engine steps, and "wait" advances game time. Run splits a line into words, picks
/// an action by the first word and returns a text report. Any exception is turned into a "word:
/// message" line. Objects are located by walking the root list Scenes keeps, matching a name or a
/// path tail, and active objects are preferred over inactive ones. Show builds a text picture of
/// the coins, board and wheel from the game's singletons, plus the texts under one named object.
/// </summary>
public static class Commands
{
    public const string Usage = "commands: wait S | swipe WORD | call [NAME.]Type.Member [args] | click NAME | key K | show [NAME] | quit";

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Run(string line)
    {
        List<string> words = Split(line);
        // Blank or all-space input gives no words, so nothing is printed; Program relies on the
        // empty result to skip output.
        if (words.Count == 0) return "";
        // The words after the first are rejoined with single spaces, so runs of spaces collapse
        // while a quoted name keeps its inner spaces: click "Btn Close" gives rest "Btn Close".
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            // A command missing its argument, such as a bare "key", fails on words[1] inside the
            // try, and the catch turns that into a message instead of letting it reach Program.
            switch (words[0].ToLowerInvariant())
            {
                case "wait":
                    // The seconds are parsed with the invariant culture, so "0.5" is read the same
                    // on every machine and "0,5" throws.
                    Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "waited " + words[1] + " s (game time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s)";
                case "swipe": return Swipe(words[1]);
                case "call": return Call(words[1], words.Skip(2).ToArray());
                case "click": return Click(rest);
                case "key": return Key(words[1]);
                // Without an argument null is passed, and Show prints only the header, board and
                // wheel.
                case "show": return Show(words.Count > 1 ? rest : null);
                case "quit":
                    Host.Quit();
                    return "quit: the game is closed and PlayerPrefs are saved";
                // Any unknown first word prints the command list.
                default: return Usage;
            }
        }
        catch (Exception e)
        {
            // The report keeps the first word as typed, not lowercased.
            return words[0] + ": " + e.Message;
        }
    }

    /// <summary>Words, with "double quotes" around ones holding spaces.</summary>
    static List<string> Split(string line)
    {
        // Splits on the space character only, so tabs stay inside words.
        var list = new List<string>();
        var sb = new StringBuilder();
        bool quoted = false, any = false;
        // The appended space flushes the last word. A quote mark toggles quoting and is not kept,
        // and "any" lets an empty "" become an empty word. An unclosed quote drops its word,
        // because the closing space falls inside it: a "b c gives only ["a"].
        foreach (char c in line.Trim() + " ")
        {
            if (c == '"') { quoted = !quoted; any = true; }
            else if (c == ' ' && !quoted) { if (any) list.Add(sb.ToString()); sb.Clear(); any = false; }
            else { sb.Append(c); any = true; }
        }
        return list;
    }

    /// <summary>Runs a player's action inside the next frame, as the event system does.</summary>
    static void Tap(Action action)
    {
        // The action must be posted before the step so it runs inside that step's frame rather
        // than a later one.
        Host.Post(action);
        Host.Step();
    }

    // ---- finding the scene's objects ----

    static IEnumerable<Transform> Walk(Transform t)
    {
        // Depth-first, each parent before its children, so Find's "first" match is the highest one
        // in scene order.
        yield return t;
        foreach (Transform c in t)
            foreach (Transform d in Walk(c)) yield return d;
    }

    /// <summary>
    /// The bool test on each root uses Unity's object conversion to skip destroyed roots.
    /// </summary>
    static IEnumerable<Transform> All() => Scenes.Roots.Where(r => r).SelectMany(r => Walk(r.transform));

    /// <summary>
    /// Gives the full path from the root, for example "PanelCanvas/Task/BtnClose".
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    /// <summary>The object of that name (or path end, e.g. "Task/BtnClose"), an active one first.</summary>
    static GameObject Find(string name)
    {
        // A bare name matches an object's own name exactly. A path matches only as a tail at a
        // slash boundary, so "Task/BtnClose" matches ".../Task/BtnClose" but not
        // ".../MyTask/BtnClose".
        var found = All().Where(t => t.name == name || PathOf(t).EndsWith("/" + name)).Select(t => t.gameObject).ToList();
        // Returns the first active match in walk order, otherwise the first inactive one, and null
        // when nothing matches.
        return found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
    }

    /// <summary>
    /// This is the generic GetComponentsInChildren(bool) overload. Instances closes it over a
    /// runtime Type and passes true so inactive objects are searched too.
    /// </summary>
    static readonly MethodInfo getAll = typeof(GameObject).GetMethod("GetComponentsInChildren", new[] { typeof(bool) });

    /// <summary>The scene's instances of a type (on or under objects of those names), active ones first.</summary>
    static List<Component> Instances(Type type, string[] under)
    {
        var all = new List<Component>();
        foreach (GameObject root in Scenes.Roots.Where(r => r))
            all.AddRange(((IEnumerable)getAll.MakeGenericMethod(type).Invoke(root, new object[] { true })).Cast<Component>());
        // Each NAME from the call target must equal a whole segment somewhere in the component's
        // path; an empty list keeps every component.
        all = all.Where(c => under.All(PathOf(c.transform).Split('/').Contains)).ToList();
        // Active components come first and inactive ones after, each group keeping its scene
        // order.
        return all.Where(c => c.gameObject.activeInHierarchy).Concat(all.Where(c => !c.gameObject.activeInHierarchy)).ToList();
    }

    static Type TypeNamed(string name)
    {
        // Searches the game's assembly, then the engine's, and returns the first type whose short
        // or full name matches. Full names containing dots never arrive here, because Call passes
        // only one dot-separated part.
        foreach (Assembly asm in new[] { typeof(GameData).Assembly, typeof(GameObject).Assembly })
            foreach (Type t in asm.GetTypes())
                if (t.Name == name || t.FullName == name) return t;
        throw new ArgumentException("no type " + name);
    }

    // ---- call ----

    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    /// <summary>
    /// Does what a button wired to that handler does when tapped: calls it on the scene's instance
    /// of the type (or a static one). A field or property is read, or set when a value is given.
    /// </summary>
    static string Call(string target, string[] args)
    {
        // "Task.UITaskPanel.ShowPanel" gives member ShowPanel, type UITaskPanel and the path
        // filter ["Task"].
        string[] parts = target.Split('.');
        if (parts.Length < 2) return "call [NAME.]Type.Member [args]";
        string member = parts[parts.Length - 1];
        Type type = TypeNamed(parts[parts.Length - 2]);
        // Only a test's own call may make a purchase pay.
        if (type.Namespace == "UnityEngine.Purchasing") return "call refuses the billing stand-in (" + type.FullName + ")";
        string[] under = parts.Take(parts.Length - 2).ToArray();

        // Keeps overloads that accept this many arguments: required parameters ≤ args ≤ all
        // parameters. Fewest defaulted parameters come first, so with two arguments (a, b) beats
        // (a, b, c = 0); ties fall back to reflection order.
        var methods = type.GetMethods(Any).Where(m => m.Name == member && m.GetParameters().Count(p => !p.IsOptional) <= args.Length
            && m.GetParameters().Length >= args.Length).OrderBy(m => m.GetParameters().Length - args.Length).ToList();
        // A method with the name wins over a property, and a property over a field.
        MemberInfo info = (MemberInfo)methods.FirstOrDefault() ?? type.GetProperty(member, Any) ?? (MemberInfo)type.GetField(member, Any);
        if (info == null) return "no " + type.Name + "." + member + " taking " + args.Length + " argument(s)";
        // A property's static-ness is read from its getter.
        bool isStatic = info is MethodInfo sm ? sm.IsStatic : info is PropertyInfo sp ? sp.GetMethod.IsStatic : ((FieldInfo)info).IsStatic;
        object obj = null;
        if (!isStatic)
        {
            // Picks the first match from Instances, so an active instance is used before an
            // inactive one.
            obj = Instances(type, under).FirstOrDefault();
            if (obj == null) return "no " + type.Name + " in the scene";
        }

        object result = null;
        string done = type.Name + "." + member;
        Type valueType = info is MethodInfo ? null : info is PropertyInfo pt ? pt.PropertyType : ((FieldInfo)info).FieldType;
        // Given arguments are parsed against the parameter types, and missing trailing ones take
        // their declared defaults. For a property or field every argument is parsed against its
        // type, but only the first is assigned.
        object[] values = info is MethodInfo mi
            ? mi.GetParameters().Select((p, i) => i < args.Length ? ParseValue(args[i], p.ParameterType) : p.DefaultValue).ToArray()
            : args.Select(x => ParseValue(x, valueType)).ToArray();
        // The invoke, set and read all happen inside one tapped frame, as a button handler would
        // run.
        Tap(() =>
        {
            switch (info)
            {
                case MethodInfo m:
                    result = m.Invoke(obj, values);
                    // A method returning an enumerator on a MonoBehaviour is started as a
                    // coroutine, so its body runs over later frames instead of only being created.
                    if (result is IEnumerator routine && obj is MonoBehaviour mb) mb.StartCoroutine(routine);
                    done += "(" + string.Join(", ", args) + ")";
                    break;
                case PropertyInfo p:
                    if (values.Length > 0) p.SetValue(obj, values[0]);
                    result = p.GetValue(obj);
                    break;
                case FieldInfo f:
                    if (values.Length > 0) f.SetValue(obj, values[0]);
                    result = f.GetValue(obj);
                    break;
            }
        });
        if (obj is Component c && !c.gameObject.activeInHierarchy) done += " on inactive " + c.name;
        // Null results and coroutine enumerators are left out of the report; anything else is
        // rendered with Describe.
        return "called " + done + (result == null || result is IEnumerator ? "" : " = " + Describe(result));
    }

    /// <summary>
    /// Strings are tested before IEnumerable because a string is itself enumerable. Collections
    /// print as [a, b], and engine objects print by name.
    /// </summary>
    static string Describe(object v) =>
        v is string s ? s : v is IEnumerable e ? "[" + string.Join(", ", e.Cast<object>().Select(Describe)) + "]"
        : v is UnityEngine.Object o ? o.name : v.ToString();

    /// <summary>A value from text: numbers, true/false, enums, "x,y(,z)", null, or an object's name for a component.</summary>
    static object ParseValue(string s, Type t)
    {
        // Enum names are matched case-insensitively; this check comes before the null case, so
        // "null" is never accepted for an enum.
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (s == "null" && !t.IsValueType) return null;
        if (t == typeof(GameObject)) return Find(s);
        // A component argument is found by object name and then looked up on that object, giving
        // null when the object or component is absent.
        if (typeof(Component).IsAssignableFrom(t)) return Find(s)?.GetComponent(t);
        if (t == typeof(PointerEventData) || t == typeof(Vector2) || t == typeof(Vector3))
        {
            // Missing components default to 0: "3,4" gives (3,4) as a Vector2 and (3,4,0) as a
            // Vector3, and a PointerEventData gets it as its position.
            float[] f = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            var v = new Vector3(f[0], f.Length > 1 ? f[1] : 0, f.Length > 2 ? f[2] : 0);
            if (t == typeof(Vector3)) return v;
            if (t == typeof(Vector2)) return (Vector2)v;
            return new PointerEventData(EventSystem.current) { position = v };
        }
        // Nullable targets are unwrapped, so "5" for an int? becomes 5.
        return Convert.ChangeType(s, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
    }

    // ---- click, key, swipe ----

    /// <summary>Taps the object: every click handler on it (its Button's onClick, ...).</summary>
    static string Click(string name)
    {
        // Only an active object can be tapped; inactive and missing objects are reported without a
        // frame passing.
        GameObject go = Find(name);
        if (go == null) return "no object " + name;
        if (!go.activeInHierarchy) return name + " is not on screen";
        // Handlers are taken only from the object itself; components on children are filtered out.
        var handlers = go.GetComponentsInChildren<IPointerClickHandler>(true).Where(h => ((Component)h).gameObject == go).ToList();
        if (handlers.Count == 0) return name + " takes no taps";
        Button b = go.GetComponent<Button>();
        // Read before the tap so the report reflects the button's state at the moment of the
        // click.
        bool blocked = b != null && !(b.interactable && b.enabled);
        // Captured before the tap, so the report still names the object if a handler moves or
        // destroys it.
        string path = PathOf(go.transform);
        // Every handler gets the click in the same frame. A disabled or non-interactable Button
        // ignores it, but other handlers on the object still run.
        Tap(() => { foreach (var h in handlers) h.OnPointerClick(new PointerEventData(EventSystem.current)); });
        return "clicked " + path + (blocked ? " (not interactable: its button did nothing)" : "");
    }

    static string Key(string k)
    {
        // The key name is matched case-insensitively against KeyCode, so "escape" works; one step
        // lets the game read it.
        Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), k, true));
        Host.Step();
        return "pressed " + k;
    }

    /// <summary>
    /// Moves the finger over the wheel's letters in the word's order (a letter not used yet in this
    /// swipe each time), one frame each, lifts it and looks for half a second.
    /// </summary>
    static string Swipe(string word)
    {
        LevelManager lm = LevelManager.instance;
        string w = word.ToLowerInvariant();
        // State is captured before the swipe so the outcome can be judged by what changed.
        bool wasFound = lm.listFinishWords.Contains(w), wasShown = lm.listShowWords.Contains(w);
        int bonus = GameData.instance.HideWordsScore;
        var used = new List<Text>();
        TouchItem last = null;
        string missing = null;
        foreach (char ch in word.ToUpperInvariant())
        {
            // Each letter takes an active wheel text not yet used in this swipe. DOOR needs two
            // distinct O tiles, and a word asking for more copies than the wheel holds stops at
            // the first missing one.
            Text txt = GameCtrl.instance.txtTouchs.FirstOrDefault(t => t.gameObject.activeInHierarchy && t.text == ch.ToString() && !used.Contains(t));
            if (txt == null) { missing = "no free " + ch + " on the wheel; "; break; }
            used.Add(txt);
            TouchItem item = txt.GetComponentInChildren<TouchItem>();
            var ev = new PointerEventData(EventSystem.current) { position = txt.transform.position };
            Input.SetMousePosition(txt.transform.position);
            TouchItem prev = last;
            // Each letter gets its own frame: the finger leaves the previous tile and enters this
            // one.
            Tap(() =>
            {
                if (prev != null) prev.OnPointerExit(ev);
                item.OnPointerEnter(ev);
            });
            last = item;
        }
        // The release gets its own step before the final exit, and then half a second of game time
        // passes.
        Input.SetMouseButtonUp(0);
        Host.Step();
        if (last != null) Tap(() => last.OnPointerExit(new PointerEventData(EventSystem.current)));
        Host.Run(0.5f);  // the player looks at the result before the next swipe

        // Outcomes are checked in order. No tile touched comes first. A word already in the found
        // list is next. A shown word that has left the show list is new, and an emptied list adds
        // "level complete". A rise in the bonus score marks a bonus word.
        string outcome = used.Count == 0 ? "nothing touched"
            : wasFound ? "already found"
            : wasShown && !lm.listShowWords.Contains(w) ? "new word" + (lm.listShowWords.Count == 0 ? ", level complete" : "")
            : GameData.instance.HideWordsScore > bonus ? "bonus word"
            : "not a word here";
        return "swiped " + word.ToUpperInvariant() + ": " + missing + outcome + " (" + lm.listShowWords.Count + " words left, level score "
            + GameCtrl.instance.score + ", streak " + GameCtrl.instance.scoreLevel + ")";
    }

    // ---- show ----

    static int Rank(char cell) => cell == '_' ? 0 : cell == '*' ? 1 : 2;

    /// <summary>
    /// Coins, score, level, the board (found letters; hidden ones as _, or * while the choose tip
    /// lights them), the wheel, and the texts of the active objects under NAME.
    /// </summary>
    public static string Show(string name = null)
    {
        var sb = new StringBuilder();
        GameData gd = GameData.instance;
        if (gd != null && GameCtrl.instance != null && WordManager.instance != null)
        {
            // LevelId counts from 0, so the header shows it plus one.
            sb.AppendLine("Level " + (gd.LevelId + 1) + " | Coins " + gd.Coin + " | Score " + gd.TotalScore
                + " | Bonus " + gd.HideWordsScore + "/" + gd.hideWordsRewardLimit);
            var cells = new Dictionary<(int, int), char>();
            foreach (MyWord word in WordManager.instance.myWords)
                if (word != null && word.gameObject.activeSelf)
                    for (int i = 0; i < word.word.Length && i < word.charScripts.Length; i++)
                    {
                        MyChar c = word.charScripts[i];
                        // A tile shows its letter when its background is active and its text is
                        // non-empty. Otherwise it shows '*' when its particle child is active, and
                        // '_' when neither holds.
                        char shown = c.bgObj.activeSelf && c.txtChar.text.Length > 0 ? c.txtChar.text[0]
                            : c.GetComponentInChildren<ParticleSystem>(true).gameObject.activeSelf ? '*' : '_';
                        var key = (c.pos.x, c.pos.y);
                        // Crossing words share a key, and the higher-ranked state is kept.
                        if (!cells.TryGetValue(key, out char had) || Rank(had) < Rank(shown)) cells[key] = shown;
                    }
            if (cells.Count > 0)
            {
                int x0 = cells.Keys.Min(k => k.Item1), x1 = cells.Keys.Max(k => k.Item1);
                int y0 = cells.Keys.Min(k => k.Item2), y1 = cells.Keys.Max(k => k.Item2);
                // Rows print from the highest y down, and gaps print as spaces. For cells
                // (0,0)='C' and (1,0)='A' the row is "  C A".
                for (int y = y1; y >= y0; y--)
                {
                    var row = new StringBuilder("  ");
                    for (int x = x0; x <= x1; x++) row.Append(cells.TryGetValue((x, y), out char ch) ? ch : ' ').Append(' ');
                    sb.AppendLine(row.ToString().TrimEnd());
                }
            }
            // clockwise from the top of the wheel, as the letters stand now
            var letters = GameCtrl.instance.txtTouchs.Where(t => t.gameObject.activeSelf).OrderBy(t =>
            {
                Vector3 p = t.transform.localPosition;
                // Atan2 with x and y swapped gives the angle clockwise from straight up. Measuring
                // about a point 290 units below the local origin and adding 360 before the modulo
                // keeps it in 0–360.
                return (Mathf.Atan2(p.x, p.y + 290) * Mathf.Rad2Deg + 360) % 360;
            });
            sb.AppendLine("Wheel: " + string.Join(" ", letters.Select(t => t.text)));
        }
        else sb.AppendLine("(no game screen yet)");
        if (name != null)
        {
            GameObject go = Find(name);
            if (go == null) sb.AppendLine("no object " + name);
            else if (!go.activeInHierarchy) sb.AppendLine(name + " is not on screen");
            else
                foreach (Text t in go.GetComponentsInChildren<Text>())
                    if (t.text.Length > 0) sb.AppendLine("  " + t.name + ": " + t.text.Replace("\n", " / "));
        }
        // Trimming drops the final line break.
        return sb.ToString().TrimEnd();
    }
}
