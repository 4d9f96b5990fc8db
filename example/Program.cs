/*
 * Drives the HUD controller from text commands and prints what it shows. Main builds the scene,
 * runs each program argument as a command, snapshots the HUD, shows the player module, then runs
 * each standard-input line until input ends. After the show and after each input command, Report
 * prints only values that changed since the last snapshot, so the argument commands print no HUD
 * changes. Run reaches the game's types by reflection, through their singleton Instance where one
 * exists.
 */
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The start: builds the scene, runs the save given as arguments, opens the HUD, then plays the commands read from standard input.
public static class Program
{
    /// <summary>
    /// FlattenHierarchy also finds a public static member declared on a base class, such as
    /// Instance on SingletonBase&lt;T&gt;, when looked up through the derived type.
    /// </summary>
    private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
    private static Dictionary<string, string> shown;

    public static void Main(string[] args)
    {
        // Keeps "0.5" parsing and vectors printing with a dot decimal separator on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        GamePlayerUIControllor hud = Scene.Build();
        foreach (string command in args)
            Run(command);
        shown = Look(hud);
        GameUIManager.Instance.ShowModule(UISceneModuleType.GamePlayerUI);
        Report(hud);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            Run(line);
            Report(hud);
        }
    }

    // "wait SECONDS" plays frames; "Type.member args" calls a method or sets a value of the game's type, and with no args prints a value.
    private static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Any failure, such as an unknown type, no matching member, a missing argument or a bad
        // value, prints one error line and the loop goes on.
        try
        {
            string[] args = words.Skip(1).ToArray();
            if (words[0] == "wait")
            {
                // Plays whole fixed frames: "wait 1" runs 1 / 0.02 = 50 steps.
                Engine.Play(float.Parse(args[0]));
                return;
            }
            int dot = words[0].LastIndexOf('.');
            Type type = typeof(GamePlayerUIControllor).Assembly.GetType(words[0].Substring(0, Math.Max(dot, 0)), true);
            // For a type without a static Instance the target is null, so only static members
            // work; reading Instance of a MonoSingletonBase type creates its object if none
            // exists.
            object target = type.GetProperty("Instance", All)?.GetValue(null) ?? type.GetField("Instance", All)?.GetValue(null);
            // Overloads are told apart only by parameter count: "PlayerData.SetItemNum MustKill 3"
            // takes the first two-parameter SetItemNum, while fields and properties always match.
            MemberInfo member = type.GetMember(words[0].Substring(dot + 1), All).First(m => m is not MethodInfo method || method.GetParameters().Length == args.Length);
            object value;
            if (member is MethodInfo call)
            {
                // An exception thrown inside the method arrives wrapped, which is why the catch
                // unwraps InnerException.
                value = call.Invoke(target, call.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray());
                if (call.ReturnType == typeof(void))
                    return;
            }
            else if (args.Length == 0)
                value = member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
            else
            {
                if (member is FieldInfo field)
                    field.SetValue(target, Parse(args[0], field.FieldType));
                else
                    ((PropertyInfo)member).SetValue(target, Parse(args[0], ((PropertyInfo)member).PropertyType));
                return;
            }
            // Collections other than strings print their elements joined by commas, e.g.
            // "GamePlayerUI, GamePause".
            Console.WriteLine(words[0] + " = " + (value is IEnumerable list && value is not string ? string.Join(", ", list.Cast<object>()) : value));
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// Enums are parsed by member name, other types by Convert.ChangeType, e.g. "3" for an int or
    /// "true" for a bool.
    /// </summary>
    private static object Parse(string text, Type type)
    {
        return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type);
    }

    // Prints each element of the HUD whose shown value changed.
    private static void Report(GamePlayerUIControllor hud)
    {
        // A key missing from the last snapshot counts as changed; keys that vanish print nothing.
        Dictionary<string, string> now = Look(hud);
        foreach (KeyValuePair<string, string> pair in now)
            if (shown.GetValueOrDefault(pair.Key) != pair.Value)
                Console.WriteLine(pair.Key + " = " + pair.Value);
        shown = now;
    }

    private static Dictionary<string, string> Look(GamePlayerUIControllor hud)
    {
        // Records the root's flag, then, for each public instance field declared on the controller
        // that holds a GameObject or Component, its flag, local position, scale and the values of
        // recognised components, under keys like "goHit.position".
        Dictionary<string, string> now = new Dictionary<string, string> { ["GamePlayerUI"] = On(hud.gameObject) };
        foreach (FieldInfo field in typeof(GamePlayerUIControllor).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            object element = field.GetValue(hud);
            GameObject go = element as GameObject ?? (element as Component)?.gameObject;
            if (go == null)
                continue;
            string name = field.Name;
            // Scene hides the boss bars through their shared parent, so a Transform field also
            // records its parent's flag.
            if (field.FieldType == typeof(Transform) && go.transform.parent != null)
                now[name + ".parent"] = On(go.transform.parent.gameObject);
            now[name] = On(go);
            now[name + ".position"] = go.transform.localPosition.ToString();
            now[name + ".scale"] = go.transform.localScale.ToString();
            foreach (Component component in go.GetComponents<Component>())
            {
                if (component is EasyFontTextMesh easyText)
                    now[name + ".text"] = easyText.text;
                if (component is tk2dTextMesh text)
                    now[name + ".text"] = text.text;
                if (component is tk2dBaseSprite sprite)
                {
                    now[name + ".sprite"] = sprite.spriteName;
                    now[name + ".color"] = sprite.color.ToString();
                }
                if (component is tk2dClippedSprite clipped)
                    now[name + ".clip"] = clipped.clipTopRight.ToString();
                if (component is tk2dSlicedSprite sliced)
                    now[name + ".size"] = sliced.dimensions.ToString();
                if (component is ParticleSystem particle)
                    now[name + ".playing"] = particle.isPlaying.ToString();
                if (component is BoxCollider collider)
                    now[name + ".enabled"] = collider.enabled.ToString();
            }
        }
        return now;
    }

    /// <summary>
    /// Reads only the object's own flag, so a child of an inactive parent still shows "on".
    /// </summary>
    private static string On(GameObject go)
    {
        return go.activeSelf ? "on" : "off";
    }
}
