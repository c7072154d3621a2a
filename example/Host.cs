/*
 * Runs the game headless from typed commands and reports what it shows. The constructor resets
 * Engine and PhotonNetwork, fixes the frame time, loads preferences, optionally seeds Random,
 * builds the scene through Scene.Build, then plays and steps once. Run splits each line into words
 * and hands them to Command, which drives UI objects, figures, keys, waits and the remote player;
 * Need, Find and Slot reject bad input with ArgumentException, whose message becomes the output.
 * Find resolves slash paths with optional [n] indices, and Show prints a text snapshot whose
 * object paths use that same syntax.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part that the Unity player plays elsewhere: it loads the saved preferences, builds the
/// scene, runs the frames at a fixed frame time and carries out typed commands.
/// </summary>
public class Host
{
    /// <summary>
    /// Seconds per frame; the constructor copies it into Time.deltaTime, so each frame counts as
    /// 1/30 s, about 0.033 s.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    public Host(string prefsFile, int? seed = null)
    {
        // Both resets run before anything is loaded or built, so the scene below is built on the
        // state they leave.
        Engine.Reset();
        PhotonNetwork.Reset();
        Time.deltaTime = FrameTime;
        // Preferences and the random seed are set before Scene.Build, Engine.Play and the first
        // Engine.Step, so whatever those read sees the loaded values and the seeded sequence.
        PlayerPrefs.Load(prefsFile);
        if (seed.HasValue)
            UnityEngine.Random.InitState(seed.Value);
        Scene.Build();
        Engine.Play();
        // One Engine.Step after Play, so the first command meets a scene that has already run a
        // frame.
        Engine.Step();
    }

    /// <summary>The app has quit (the quit command, or the game's own quit).</summary>
    public bool Ended { get { return Engine.QuitRequested; } }

    /// <summary>Carries out one command line and returns what it prints.</summary>
    public string Run(string line)
    {
        // Trim plus RemoveEmptyEntries makes "tap  A" yield two words, not three; a blank or
        // all-space line yields none and prints nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        // Need, Find, Slot and Enum.Parse with an unknown name all throw ArgumentException, so
        // their message is printed as the command's output; other exceptions pass to the caller.
        try
        {
            // The trimmed line goes along with the words because "type" needs the text with its
            // inner spaces intact.
            return Command(words, line.Trim());
        }
        catch (ArgumentException e)
        {
            return e.Message;
        }
    }

    private string Command(string[] words, string line)
    {
        // Cases that end in break share the single Engine.Step at the end; those that return skip
        // it, since drag, wait and remote step or wait on their own and show only reads.
        switch (words[0])
        {
            case "show":
                return Show();
            case "press":
                // press Path Method [arg]: SendMessage on the found object, with the optional
                // fourth word turned into an int when it parses as one, else passed as a string.
                Need(words, 3);
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? Value(words[3]) : null);
                break;
            case "tap":
                Need(words, 2);
                Tap(Find(words[1]));
                break;
            case "toggle":
                Need(words, 3);
                // Only the exact word "on" switches it on; any other third word switches it off.
                Find(words[1]).GetComponent<Toggle>().isOn = words[2] == "on";
                break;
            case "type":
                Need(words, 2);
                // At most three parts, so the third keeps the rest of the line: "type Panel/Nick
                // Ann Lee" gives the text "Ann Lee"; with no text the field is emptied.
                string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                Find(words[1]).GetComponent<InputField>().text = parts.Length > 2 ? parts[2] : "";
                break;
            case "drag":
                Need(words, 4);
                // drag Slot Column Row, e.g. "drag left 2 5"; the column and row must be whole
                // numbers.
                Drag(words[1], int.Parse(words[2]), int.Parse(words[3]));
                return "";
            case "key":
                Need(words, 2);
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                Need(words, 2);
                // Invariant culture, so "0.5" is read with a dot whatever the machine's locale.
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "quit":
                Application.Quit();
                return "";
            case "remote":
                Need(words, 2);
                return Remote(words);
            default:
                return "unknown command: " + words[0];
        }
        Engine.Step();
        return "";
    }

    /// <summary>
    /// The count includes the command word: "press A" has two words and fails Need(words, 3).
    /// </summary>
    private static void Need(string[] words, int count)
    {
        if (words.Length < count)
            throw new ArgumentException("missing arguments: " + string.Join(" ", words));
    }

    /// <summary>
    /// "3" becomes the int 3 and "-2" the int -2; "abc" or "1.5" stay strings.
    /// </summary>
    private static object Value(string word)
    {
        int number;
        return int.TryParse(word, out number) ? (object)number : word;
    }

    /// <summary>Names from a root joined by '/'; Name[n] is the n-th object of that name, from 0.</summary>
    public static GameObject Find(string path)
    {
        // Each part of the path must match among the current candidates, starting from the scene
        // roots, so the first part is always a root name.
        IEnumerable<GameObject> candidates = Engine.Roots;
        GameObject found = null;
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int index = 0;
            // "Product[2]" splits into the name "Product" and index 2; open > 0 leaves a name
            // beginning with '[' whole, and brackets holding no number make int.Parse throw.
            int open = part.LastIndexOf('[');
            if (open > 0 && part.EndsWith("]"))
            {
                name = part.Substring(0, open);
                index = int.Parse(part.Substring(open + 1, part.Length - open - 2));
            }
            found = null;
            // index-- runs only on name matches, so it counts down among same-named candidates:
            // for index 1 the first match turns it to 0 and fails, the second passes.
            foreach (GameObject go in candidates)
                if (go.name == name && index-- == 0)
                {
                    found = go;
                    break;
                }
            if (found == null)
                throw new ArgumentException("no object at " + path);
            // The next part is searched only among the children of the object just matched.
            candidates = Children(found);
        }
        return found;
    }

    /// <summary>
    /// A snapshot of the direct children in transform order, inactive ones included, as both Find
    /// and Describe count them.
    /// </summary>
    private static List<GameObject> Children(GameObject go)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < go.transform.childCount; i++)
            list.Add(go.transform.GetChild(i).gameObject);
        return list;
    }

    /// <summary>
    /// Pointer-down handlers, then one Engine.Step, then pointer-up handlers, so the press lasts
    /// across one frame; each call gets a fresh PointerEventData.
    /// </summary>
    private static void Tap(GameObject go)
    {
        foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
            handler.OnPointerDown(new PointerEventData());
        Engine.Step();
        foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
            handler.OnPointerUp(new PointerEventData());
    }

    /// <summary>
    /// Maps the slot words used by commands and Show to the Generator's three figure groups; any
    /// other word throws.
    /// </summary>
    public static FigureGroup Slot(string name)
    {
        Generator generator = Generator.GetInstance();
        switch (name)
        {
            case "left": return generator.figure_group_left;
            case "bottom": return generator.figure_group_bottom;
            case "right": return generator.figure_group_right;
        }
        throw new ArgumentException("no figure slot " + name + " (left, bottom, right)");
    }

    /// <summary>Presses on the figure, moves it so that its anchor cell lies over the board cell
    /// (the pointer one unit below it, as the figure is lifted while dragged), lets go and lets the
    /// placement play out for that many seconds.</summary>
    public static void Drag(string slot, int column, int row, float wait = 1f)
    {
        FigureGroup figure = Slot(slot);
        Camera camera = Camera.main;
        // Presses at the figure's current screen position, then one Engine.Step.
        Input.SetMouse(camera.WorldToScreenPoint(figure.transform.position), true);
        Engine.Step();
        // Board cell to world point: x is -xStartOffset plus column times xOffset, y is
        // -yStartOffset plus row times yOffset, then one unit lower; column 0, row 0 gives
        // (-xStartOffset, -yStartOffset - 1).
        Vector3 cell = new Vector3(-FieldConst.xStartOffset + column * FieldConst.xOffset,
            -FieldConst.yStartOffset + row * FieldConst.yOffset - 1f, 0f);
        Input.SetMouse(camera.WorldToScreenPoint(cell), true);
        Engine.Step();
        // Releases at the same target point, so the drop happens where the move ended.
        Input.SetMouse(camera.WorldToScreenPoint(cell), false);
        Engine.Step();
        Engine.Wait(wait);
    }

    /// <summary>
    /// Shared by prop and rpc, whose PhotonRemote calls return false when the opponent is not in
    /// the room.
    /// </summary>
    private const string NotInRoom = "remote: the opponent is not in the room";

    private static string Remote(string[] words)
    {
        switch (words[1])
        {
            case "join":
                Need(words, 3);
                // remote join Room: a false result means the room is full or closed and nothing is
                // stepped.
                if (!PhotonRemote.Join(words[2]))
                    return "remote: the room is full or closed";
                break;
            case "leave":
                PhotonRemote.Leave();
                break;
            case "prop":
                Need(words, 4);
                // The value goes through Value, so "remote prop score 10" sends the int 10.
                if (!PhotonRemote.SetProperty(words[2], Value(words[3])))
                    return NotInRoom;
                break;
            case "rpc":
                Need(words, 3);
                // Every word after the method name is one argument: "remote rpc Hit 3 x" passes
                // {3, "x"}; with none, the array is empty.
                object[] args = new object[words.Length - 3];
                for (int i = 0; i < args.Length; i++)
                    args[i] = Value(words[i + 3]);
                if (!PhotonRemote.Rpc(words[2], args))
                    return NotInRoom;
                // Waits one second instead of a single step and returns, so the call has time to
                // play out.
                Engine.Wait(1f);
                return "";
            case "sent":
                List<string> sent = PhotonRemote.TakeSent();
                // Prints the messages PhotonRemote.TakeSent returns, one per line, or "(nothing
                // sent)" when the list is empty.
                return sent.Count == 0 ? "(nothing sent)" : string.Join("\n", sent);
            default:
                return "unknown remote command: " + words[1];
        }
        Engine.Step();
        return "";
    }

    #region show

    /// <summary>
    /// One character per colorNode value, indexed by that value cast to int.
    /// </summary>
    private static readonly string Colors = ".XGBYR";

    /// <summary>The shown panel and open windows with what they display, and in a game the board
    /// (top row first), the night when it has fallen and the figure slots.</summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        List<GameObject> windows = new List<GameObject>();
        // Windows are roots that are active and carry a UIWindow; an inactive window is neither
        // listed nor described.
        foreach (GameObject root in Engine.Roots)
            if (root.activeSelf && root.GetComponent<UIWindow>() != null)
                windows.Add(root);
        // currentOpenPanel cast to int picks the name, so this order has to match the panel order
        // Scene.BuildPanels gives UICore.
        GameObject panel = Find(new[] { "MainMenu", "PanelSinglePlayer", "PanelMultiPlayer" }[(int)UICore.currentOpenPanel]);

        text.AppendLine("panel: " + panel.name);
        text.AppendLine("windows: " + (windows.Count == 0 ? "none" : string.Join(", ", windows.ConvertAll(w => w.name))));
        Describe(panel, panel.name, text);
        foreach (GameObject window in windows)
            Describe(window, window.name, text);

        BackgroundSettings background = Core.GetInstance().Background;
        // Prints the sprite names of the two private renderers, read through Field.
        text.AppendLine(string.Format("background: {0}, theme: {1}", Field(background, "rendererBackground"), Field(background, "rendererSPTheme")));

        if (Core.IsGame)
        {
            Generator generator = Generator.GetInstance();
            // Rows run from maxMapSizeY - 1 down to 0 so the top row prints first; each row runs
            // left to right.
            for (int y = FieldConst.maxMapSizeY - 1; y >= 0; y--)
            {
                for (int x = 0; x < FieldConst.maxMapSizeX; x++)
                    text.Append(Colors[(int)generator.mapNodes[x, y].colorNode]);
                text.AppendLine();
            }
            if (Find("Generator/Night").activeSelf)
                text.AppendLine("night");
            foreach (string slot in new[] { "left", "bottom", "right" })
            {
                FigureGroup figure = Slot(slot);
                // An active slot prints its current figure and color; an inactive one prints "-".
                text.AppendLine(slot + ": " + (figure.isActive ? figure.current + " " + figure.currentColorNode : "-"));
            }
        }
        // TrimEnd drops the final line break left by AppendLine.
        return text.ToString().TrimEnd();
    }

    private static string Field(BackgroundSettings background, string name)
    {
        // Reads a private instance field by name through reflection and casts it to
        // SpriteRenderer.
        SpriteRenderer renderer = (SpriteRenderer)typeof(BackgroundSettings)
            .GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(background);
        return renderer.sprite == null ? "none" : renderer.sprite.name;
    }

    /// <summary>Each active text and input as "path: text", each toggle as on or off, and what can't
    /// be pressed as "off".</summary>
    private static void Describe(GameObject go, string path, StringBuilder text)
    {
        // activeSelf is checked, so an inactive object and its whole subtree print nothing.
        if (!go.activeSelf)
            return;
        Text label = go.GetComponent<Text>();
        InputField input = go.GetComponent<InputField>();
        Toggle toggle = go.GetComponent<Toggle>();
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        Selectable selectable = go.GetComponent<Selectable>();
        if (label != null)
            text.AppendLine(path + ": " + label.text);
        if (input != null)
            text.AppendLine(path + ": " + input.text);
        // One object can print several lines, a text and an input; a toggle prints on or off and
        // then never "off" for being not interactable.
        if (toggle != null)
            text.AppendLine(path + ": " + (toggle.isOn ? "on" : "off"));
        else if ((group != null && !group.interactable) || (selectable != null && !selectable.interactable))
            text.AppendLine(path + ": off");

        List<GameObject> children = Children(go);
        foreach (GameObject child in children)
        {
            // same counts the siblings with this name and index is this child's place among them;
            // the [n] suffix appears only when two or more share a name, matching how Find reads
            // paths, so printed paths can be passed back to commands.
            int index = 0, same = 0;
            foreach (GameObject other in children)
                if (other.name == child.name)
                {
                    if (other == child)
                        index = same;
                    same++;
                }
            Describe(child, path + "/" + child.name + (same > 1 ? "[" + index + "]" : ""), text);
        }
    }

    #endregion
}
