// The start: builds the kitchen as the level's scene and plays it with commands read from standard
// input, one a line. The engine's part is done by the stand-in in stubs/.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads until the end of input, one command per line; after Start, only tap and wait advance
    /// frames.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>Registers the kitchen as scene "Kitchen", loads it and runs its first frame.</summary>
    public static void Start()
    {
        SceneManager.AddScene("Kitchen", Kitchen.Build);
        // Frame performs a pending scene load only at its end, so if LoadScene just queues the
        // load, the kitchen's behaviours first get Start and Update in the second frame.
        SceneManager.LoadScene("Kitchen");
        Engine.Frame();
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // A count of 2 keeps the arguments whole, so "queue move 1 0" gives "queue" and "move 1
        // 0"; blank lines and lines starting with # do nothing.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        var rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "press": Input.Press(Enum.Parse<KeyCode>(rest)); break;
                case "release": Input.Release(Enum.Parse<KeyCode>(rest)); break;
                case "tap":
                    Input.Press(Enum.Parse<KeyCode>(rest));
                    Engine.Frame();
                    // The key is held through exactly one frame and released before the next
                    // command.
                    Input.Release(Enum.Parse<KeyCode>(rest));
                    break;
                case "wait":
                    // Seconds become a rounded frame count: with a deltaTime of 0.02, "wait 1"
                    // runs 50 frames and "wait 0.005" runs none. The invariant culture keeps "."
                    // as the decimal point.
                    for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Time.deltaTime); i > 0; i--) Engine.Frame();
                    break;
                case "queue": Queue(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
                case "card": Card(int.Parse(rest)); break;
                case "back": if (MenuOpen()) OrdersManager.instance.CloseOrderMenu(); break;
                case "scene": Kitchen.Find("SceneController").GetComponent<SceneController>().ChangeScene(rest); break;
                case "dropdown":
                    // "with" picks the placeholder dropdown and any other word picks the plain
                    // one; a missing index throws and is logged below.
                    var which = rest.Split(' ', 2);
                    Kitchen.Find(which[0] == "with" ? "Canvas/DropdownSample/DropdownPlaceholder" : "Canvas/DropdownSample/Dropdown")
                        .GetComponent<TMP_Dropdown>().value = int.Parse(which[1]);
                    break;
                case "show":
                    Kitchen.Find("Canvas/DropdownSample").GetComponent<DropdownSample>().OnButtonClick();
                    Console.WriteLine(Kitchen.Find("Canvas/DropdownSample/Text").GetComponent<TextMeshProUGUI>().text);
                    break;
                case "type": Type(rest); break;
                case "look":
                    foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Look(root.transform, 0);
                    break;
                default: Console.WriteLine($"unknown command: {line.Trim()}"); break;
            }
        }
        catch (Exception e)
        {
            // A bad key name, a bad number or a missing object is logged, and the next line still
            // runs.
            Debug.LogException(e);
        }
    }

    static void Queue(string[] args)
    {
        var chef = GameObject.FindGameObjectWithTag("Player");
        // Anything other than "move" queues a CmdAction for the chef's hands; "move 2 0" queues a
        // move to (2, 0) with 0 as the last argument.
        if (args[0] == "move")
            GameManager.instance.AddEventQueue(new CmdMove(chef.GetComponent<MovementController>(),
                new Vector3(float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture)), 0));
        else
            GameManager.instance.AddEventQueue(new CmdAction(chef.GetComponent<Character>().HandsController));
    }

    static bool MenuOpen()
    {
        bool open = Kitchen.Find("Canvas/OrdersMenu").activeInHierarchy;
        if (!open) Console.WriteLine("the orders menu is closed");
        return open;
    }

    /// <summary>The N-th card shown; its button switches the card off, as the inspector wires it.</summary>
    static void Card(int n)
    {
        if (!MenuOpen()) return;
        var cards = Kitchen.Find("Canvas/OrdersMenu/Cards").transform;
        // Only active cards count, so the numbers shift: after card 1 is switched off, the former
        // card 2 becomes card 1.
        var shown = Enumerable.Range(0, cards.childCount).Select(cards.GetChild).Where(c => c.gameObject.activeSelf).ToList();
        if (n < 1 || n > shown.Count) Console.WriteLine($"no card {n}");
        else shown[n - 1].gameObject.SetActive(false);
    }

    /// <summary>Each character goes through the field's validator, as the text field does.</summary>
    static void Type(string characters)
    {
        var field = Kitchen.Find("Canvas/PhoneField").GetComponent<TextMeshProUGUI>();
        var text = field.text;
        // The text and the shared caret change through ref, one character at a time, and are
        // written to the field once at the end.
        foreach (var ch in characters) Kitchen.PhoneValidator.Validate(ref text, ref Kitchen.PhoneCaret, ch);
        field.text = text;
        Console.WriteLine($"phone: {text} (caret {Kitchen.PhoneCaret})");
    }

    static void Look(Transform t, int depth)
    {
        var go = t.gameObject;
        // An inactive object is skipped along with its whole subtree; each level indents by two
        // spaces, and t.position is the world position.
        if (!go.activeSelf) return;
        var line = new string(' ', 2 * depth) + go.name + " " + t.position;
        // A SpriteRenderer's sprite is used first, and an Image's sprite otherwise.
        var sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
        if (sprite != null) line += " sprite " + sprite.name;
        if (go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text) line += $" text \"{text.text.Replace("\n", "\\n")}\"";
        if (go.GetComponent<Slider>() is Slider slider) line += $" slider {slider.value:0.00}/{slider.maxValue:0.00}";
        if (go.GetComponent<Light2D>() is Light2D light) line += light.enabled ? " light on" : " light off";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Look(t.GetChild(i), depth + 1);
    }
}
