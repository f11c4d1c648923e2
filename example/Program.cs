/*
 * Runs the example from the command line. It parses options and a scene name, registers every
 * scene builder, loads the chosen scene, then reads commands one per line from a script file or
 * standard input. Each command is echoed and drives input through Host's press and release calls,
 * stepping frames of a fixed 1/30 s. Other commands set fields or print object state by
 * reflection. After each command the loaded level name is compared with its value before the
 * command, so a scene change prints a [scene] line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: registers the scenes built in code, loads one, then runs the commands of a
/// script (or standard input) one a line and prints what happens.
/// </summary>
public static class Program
{
    /// <summary>
    /// One simulated frame; "wait 1" steps about 30 of them.
    /// </summary>
    const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        // Invariant culture makes float parsing and printed vectors use a '.' decimal point
        // whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string scene = null, script = null;
        // Options may appear anywhere; the first other argument is the scene and the next the
        // script, and any later one replaces the script.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--editor") Host.EditorMode = true;
            else if (args[i] == "--screen")
            {
                // Consumes the next argument: "--screen 800x600" sets an 800 by 600 screen.
                string[] size = args[++i].Split('x');
                Host.SetScreenSize(int.Parse(size[0]), int.Parse(size[1]));
            }
            else if (scene == null) scene = args[i];
            else script = args[i];
        }
        if (scene == null)
        {
            Console.WriteLine("usage: dotnet run --project example -- [--screen WxH] [--editor] SCENE [SCRIPT]");
            // Exit code 2 marks a usage error; a normal run returns 0.
            return 2;
        }
        // All names must be registered before LoadScene looks one up.
        MenuScenes.Register();
        GameplayScene.Register();
        OtherScenes.Register();
        Host.LoadScene(scene);
        Console.WriteLine("[scene] " + Application.loadedLevelName);
        TextReader input = script == null ? Console.In : new StreamReader(script);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            string level = Application.loadedLevelName;
            // The raw line goes along too, because set and show take text that may contain spaces.
            Run(line.Split(' '), line);
            if (Application.loadedLevelName != level) Console.WriteLine("[scene] " + Application.loadedLevelName);
        }
        return 0;
    }

    static void Run(string[] words, string line)
    {
        switch (words[0])
        {
            case "wait": Frames(Number(words[1])); break;
            case "click":
                // Click takes y from the top and the mouse uses y from the bottom: "click 100 50"
                // on a 600-high screen presses at (100, 550), one frame down then one frame up.
                Vector2 point = new Vector2(Number(words[1]), Screen.height - Number(words[2]));
                Host.PressMouse(0, point);
                Host.Step(FrameTime);
                Host.ReleaseMouse(0, point);
                Host.Step(FrameTime);
                break;
            case "key":
            case "hold":
                // Key names are KeyCode member names such as Escape; key holds for one frame, and
                // "hold K 2" holds K for two seconds.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                Host.PressKey(key);
                Frames(words[0] == "hold" ? Number(words[2]) : FrameTime);
                Host.ReleaseKey(key);
                Host.Step(FrameTime);
                break;
            // The value is everything after the field name, so "set A B pos 1 2 3" passes "1 2 3".
            case "set": Set(words[1], words[2], words[3], line.Substring(line.IndexOf(words[3] + " ") + words[3].Length + 1)); break;
            // Skips "show " and keeps the rest, so names with spaces such as "AK 47" work.
            case "show": Show(line.Substring(5)); break;
            case "screen": ShowScreen(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static void Frames(float seconds)
    {
        // Steps while the elapsed total is under the given time, so any positive time gives at
        // least one frame.
        for (float t = 0; t < seconds; t += FrameTime)
            Host.Step(FrameTime);
    }

    /// <summary>
    /// Returns the first object with the name, in host order, and prints a note when none matches.
    /// </summary>
    static GameObject FindAny(string name)
    {
        foreach (GameObject go in Host.AllGameObjects())
            if (go.name == name) return go;
        Console.WriteLine("no object named " + name);
        return null;
    }

    /// <summary>What a user does in the inspector: sets one field of one component.</summary>
    static void Set(string objectName, string componentName, string fieldName, string value)
    {
        GameObject go = FindAny(objectName);
        if (go == null) return;
        Component component = go.GetComponent(componentName);
        // Private fields are reachable too, as the inspector shows serialized ones.
        FieldInfo field = component.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        string[] xyz = value.Split(' ');
        // Three words become a Vector3, an enum is parsed by member name, and anything else goes
        // through ChangeType, so "3" becomes an int and "true" a bool.
        object parsed = field.FieldType == typeof(Vector3) ? new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2]))
            : field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value) : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture);
        field.SetValue(component, parsed);
        Console.WriteLine(objectName + "." + componentName + "." + fieldName + " = " + parsed);
    }

    static void Show(string objectName)
    {
        GameObject go = FindAny(objectName);
        if (go == null) return;
        Transform t = go.transform;
        // "inactive" reports the object's own flag; "(hidden)" means it or a parent is off.
        Console.WriteLine(go.name + (go.activeSelf ? " active" : " inactive") + (go.activeInHierarchy ? "" : " (hidden)") + (go.isStatic ? " static" : "")
            + " position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale);
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null && renderer.sharedMaterial != null)
        {
            Material m = renderer.sharedMaterial;
            Console.WriteLine("  material texture " + (m.mainTexture ? m.mainTexture.name : "none") + " colour " + m.color
                + " texture scale " + m.mainTextureScale + " offset " + m.mainTextureOffset);
        }
        TextMesh text = go.GetComponent<TextMesh>();
        if (text != null) Console.WriteLine("  text \"" + text.text + "\"");
        foreach (Component c in Host.ComponentsOf(go))
        {
            Behaviour b = c as Behaviour;
            // Only Behaviours have an enabled flag to print.
            Console.WriteLine("  " + c.GetType().Name + (b == null ? "" : b.enabled ? " enabled" : " disabled") + Values(c));
        }
    }

    /// <summary>
    /// The values a user reads in the inspector: a script's public fields of plain types, what a
    /// particle emitter, a line renderer and a mesh filter hold, the clip an animation plays and
    /// what an audio source sounds.
    /// </summary>
    static string Values(Component c)
    {
        if (c is Animation) return " playing=" + (Host.PlayingClip((Animation)c) ?? "none");
        if (c is AudioSource)
        {
            AudioSource a = (AudioSource)c;
            return " clip=" + (a.clip ? a.clip.name : "none") + " volume=" + a.volume + (a.isPlaying ? " playing" : " silent");
        }
        if (c is ParticleEmitter) return " emit=" + ((ParticleEmitter)c).emit;
        if (c is LineRenderer) return " positions=" + string.Join(" ", ((LineRenderer)c).Positions);
        if (c is MeshFilter && ((MeshFilter)c).sharedMesh != null) return " vertices=" + string.Join(" ", ((MeshFilter)c).sharedMesh.vertices);
        // Engine components print nothing more; scripts from the game's own assembly list their
        // plain public fields.
        if (c.GetType().Assembly != typeof(SetupMenu).Assembly) return "";
        string text = "";
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Vector3))
                text += " " + f.Name + "=" + f.GetValue(c);
        return text;
    }

    /// <summary>
    /// Prints the active planes of each GUI group with the screen rect each covers (y from the top,
    /// as click takes it), the visible texts, and the last frame's GUI textures and buttons.
    /// </summary>
    static void ShowScreen()
    {
        foreach (var group in GUIManager.AllGUIGroup)
        {
            // Skips groups whose object is destroyed or not active in the hierarchy.
            if (!group.Value || !group.Value.activeInHierarchy) continue;
            Camera camera = group.Value.GetComponentInChildren<Camera>();
            Console.WriteLine("group " + group.Key);
            foreach (Renderer plane in Renderers(group.Value.transform))
                Console.WriteLine("  plane " + plane.name + " " + ScreenRect(camera, plane.transform));
        }
        foreach (GameObject go in Host.AllGameObjects())
        {
            // Texts on inactive objects and empty texts are left out; newlines print as \n to keep
            // one line each.
            TextMesh text = go.activeInHierarchy ? go.GetComponent<TextMesh>() : null;
            if (text != null && !string.IsNullOrEmpty(text.text)) Console.WriteLine("text \"" + text.text.Replace("\n", "\\n") + "\"");
        }
        // Host records only the last frame's GUI calls.
        foreach (GUIRecord r in Host.GUIRecords)
            Console.WriteLine("gui " + r.Kind + " " + Format(r.Rect) + " " + (r.Texture ?? r.Text));
    }

    /// <summary>
    /// Depth first, skipping inactive children along with their whole subtree.
    /// </summary>
    static System.Collections.Generic.List<Renderer> Renderers(Transform parent)
    {
        var list = new System.Collections.Generic.List<Renderer>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            Renderer r = child.GetComponent<Renderer>();
            if (r != null) list.Add(r);
            list.AddRange(Renderers(child));
        }
        return list;
    }

    /// <summary>
    /// Inverse of the orthographic camera's ScreenToWorldPoint for the plane's centre; its x and z
    /// scale are its width and height in world units.
    /// </summary>
    static string ScreenRect(Camera camera, Transform plane)
    {
        if (camera == null) return "";
        Vector3 local = Quaternion.Inverse(camera.transform.rotation) * (plane.position - camera.transform.position);
        float height = Screen.height * camera.rect.height, width = Screen.width * camera.rect.width;
        // Example: orthographic size 5 on a 600-px-high view gives 10/600, so 60 px a unit.
        float unitsPerPixel = 2f * camera.orthographicSize / height;
        // On 800 by 600, with aspect 4/3 the half width is 6.67 units; a plane at local x 2 gives
        // (2/6.67 + 1)/2 × 800 = 520.
        float cx = Screen.width * camera.rect.x + (local.x / (camera.orthographicSize * camera.aspect) + 1) / 2f * width;
        float cy = Screen.height * camera.rect.y + (local.y / camera.orthographicSize + 1) / 2f * height;
        Vector3 scale = plane.lossyScale;
        float w = Mathf.Abs(scale.x) / unitsPerPixel, h = Mathf.Abs(scale.z) / unitsPerPixel;
        // The centre is shifted by half the size, and y is flipped so the rect reads from the top
        // as click does.
        return Format(new Rect(cx - w / 2f, Screen.height - cy - h / 2f, w, h));
    }

    static string Format(Rect r)
    {
        // Rounds each value to whole pixels, e.g. "(460,270 120x60)".
        return string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0} {2:0}x{3:0})", r.x, r.y, r.width, r.height);
    }
}
