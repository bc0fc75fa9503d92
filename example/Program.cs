// The player's part of the app: it builds the scenes (Scenes.cs), runs the frames and passes the
// commands a user types, one a line, to the objects on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds only the writer for replies; each command looks objects up afresh from PlayerLoop.Roots,
/// so objects made or removed by earlier frames are seen by the next command.
/// </summary>
public class Player
{
    readonly TextWriter output;

    public Player(TextWriter output)
    {
        this.output = output;
        // Scene builders are registered before Main is loaded by name, and one frame runs before
        // the first command is read.
        Scenes.Register();
        SceneManager.LoadScene("Main");
        PlayerLoop.Frame();
    }

    public static void Main()
    {
        var player = new Player(Console.Out);
        string line;
        // Reading stops at end of input, when a quit has been requested, or when Run returns false
        // for quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            if (!player.Run(line)) break;
    }

    /// <summary>Runs one command and then a frame; false at quit.</summary>
    public bool Run(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are skipped without running a frame.
        if (line.Length == 0 || line.StartsWith("#")) return true;
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only mouse takes a second word: "mouse down 10 20" gives command "mouse down" with at =
        // 2, so arg(0) is "10" and arg(1) is "20"; any other command starts its arguments at word
        // 1.
        string command = words[0] == "mouse" && words.Length > 1 ? "mouse " + words[1] : words[0];
        int at = command.Contains(' ') ? 2 : 1;
        // A missing argument reads as "", which num cannot parse, so numeric commands need all
        // their numbers.
        string arg(int i) => words.Length > at + i ? words[at + i] : "";
        float num(int i) => float.Parse(arg(i), CultureInfo.InvariantCulture);
        int frames = 1;
        switch (command)
        {
            case "quit": return false;
            case "show": output.Write(Show()); break;
            // "wait 30" runs 30 frames instead of the single frame every other command gets; the
            // cast truncates, so "wait 2.9" runs 2.
            case "wait": frames = (int)num(0); break;
            case "resize": Screen.width = (int)num(0); Screen.height = (int)num(1); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(arg(0))); break;
            case "mouse down": Input.mousePosition = new Vector3(num(0), num(1)); Input.SetMouseButton(0, true); break;
            case "mouse move": Input.mousePosition = new Vector3(num(0), num(1)); break;
            case "mouse up": Input.mousePosition = new Vector3(num(0), num(1)); Input.SetMouseButton(0, false); break;
            default:
                // click, enter and exit take the rest of the line as the name, as a shape's name has spaces.
                bool wholeName = command == "click" || command == "enter" || command == "exit";
                // For "click OK Button" the name is "OK Button"; other commands take one word as
                // the name and leave the rest of the line to Act.
                string name = wholeName ? line.Substring(command.Length).Trim() : arg(0);
                GameObject target = Find(name);
                if (target == null) { output.WriteLine("no object " + name); break; }
                // The pattern drops the command, the name word and one optional space: "type Name
                // hello world" gives rest "hello world", and "set Volume 0.5" gives "0.5".
                Act(target, command, wholeName ? "" : System.Text.RegularExpressions.Regex.Match(line, @"^\S+\s+\S+ ?(.*)$").Groups[1].Value);
                break;
        }
        // The frames run even after an unknown object or command, and a quit requested during them
        // ends the loop through the return value.
        PlayerLoop.Frames(frames);
        return !Application.quitRequested;
    }

    void Act(GameObject target, string command, string rest)
    {
        // Every event carries the target's position as the pointer position; only drag moves it
        // from there.
        var data = new PointerEventData { position = target.transform.position };
        switch (command)
        {
            case "click": Send<IPointerClickHandler>(target, h => h.OnPointerClick(data)); break;
            case "enter": Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data)); break;
            case "exit": Send<IPointerExitHandler>(target, h => h.OnPointerExit(data)); break;
            case "type":
                var field = target.GetComponent<InputField>();
                if (field != null && field.interactable) field.text = rest;
                break;
            case "set":
                float value = float.Parse(rest, CultureInfo.InvariantCulture);
                // set wraps the value change in pointer down and up, so handlers such as
                // Scenes.PointerRelay see a press and a release around it.
                Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
                if (target.GetComponent<Slider>() is Slider slider && slider.interactable) slider.value = value;
                if (target.GetComponent<Scrollbar>() is Scrollbar bar && bar.interactable) bar.value = value;
                Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
                break;
            case "drag":
                var d = rest.Split(' ');
                Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
                // "drag Name 10 -5" on an object at (100, 50) fires begin at (100, 50), then drag
                // and end at (110, 45) with delta (10, -5).
                data.delta = new Vector2(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture));
                data.position += data.delta;
                Send<IDragHandler>(target, h => h.OnDrag(data));
                Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
                break;
            default: output.WriteLine("unknown command " + command); break;
        }
    }

    static void Send<T>(GameObject target, Action<T> call)
    {
        foreach (var handler in target.GetComponents<T>())
        {
            // Each handler runs in its own try, so one that throws is logged while the remaining
            // handlers, and the command's frames, still run.
            try { call(handler); }
            catch (Exception ex) { Debug.LogException(ex); }
        }
    }

    /// <summary>The first active object with this name, or whose path ends in a/b/c; NAME[n] is the n-th of them.</summary>
    public static GameObject Find(string name)
    {
        int nth = 1;
        // For "Item[2]" open is 4, so nth is 2 and name "Item"; if the bracket text is not a
        // number TryParse sets nth to 0 and the else restores 1, and a name that starts with [ is
        // never split.
        if (name.EndsWith("]") && name.LastIndexOf('[') is int open && open > 0 && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out nth))
            name = name.Substring(0, open);
        else nth = 1;
        var found = new List<GameObject>();
        foreach (var root in PlayerLoop.Roots) FindIn(root.transform, name, "", found);
        // Matches are collected depth-first over the roots in order; with fewer than nth matches
        // the result is null.
        return found.Count >= nth ? found[nth - 1] : null;
    }

    static void FindIn(Transform t, string name, string path, List<GameObject> found)
    {
        // An inactive object hides its whole subtree, as the return also skips its children.
        if (!t.gameObject.activeSelf) return;
        path += t.name;
        // The slash prefix makes "b/c" match the path "a/b/c" but not "ab/c", and a bare name
        // match only a whole last segment.
        if (("/" + path).EndsWith("/" + name)) found.Add(t.gameObject);
        foreach (Transform child in t) FindIn(child, name, path + "/", found);
    }

    /// <summary>The active objects, indented by depth, with what a user sees of each.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (var root in PlayerLoop.Roots) Show(root.transform, 0, sb);
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        var go = t.gameObject;
        if (!go.activeSelf) return;
        sb.Append(' ', depth * 2).Append(go.name);
        // A zero x or y scale is reported as hidden, though the object and its children stay
        // listed.
        if (t.localScale.x == 0 || t.localScale.y == 0) sb.Append(" [hidden]");
        // An input field's text is shown in place of any Text on the same object.
        if (go.GetComponent<InputField>() is InputField field) sb.Append(" [input \"").Append(Escape(field.text)).Append("\"]");
        else if (go.GetComponent<Text>() is Text text && text.enabled) sb.Append(" \"").Append(Escape(text.text)).Append('"');
        if (go.GetComponent<Toggle>() is Toggle toggle) sb.Append(toggle.isOn ? " [on]" : " [off]");
        if (go.GetComponent<Slider>() is Slider slider) sb.Append(" [value ").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
        if (go.GetComponent<Scrollbar>() is Scrollbar bar) sb.Append(" [value ").Append(bar.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
        if (go.GetComponent<Image>() is Image image && image.enabled && image.sprite != null) sb.Append(" [sprite ").Append(image.sprite.name).Append(']');
        if (go.GetComponent<RawImage>() is RawImage raw && raw.enabled && raw.texture != null) sb.Append(" [texture ").Append(raw.texture.name).Append(']');
        if (go.GetComponent<Selectable>() is Selectable s && !s.interactable) sb.Append(" [disabled]");
        sb.AppendLine();
        foreach (Transform child in t) Show(child, depth + 1, sb);
    }

    /// <summary>
    /// Carriage returns are dropped and newlines written as a literal \n so each object stays on
    /// one output line.
    /// </summary>
    static string Escape(string s) => (s ?? "").Replace("\r", "").Replace("\n", "\\n");
}
