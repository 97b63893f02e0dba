/*
 * Builds the list of two scenes, loads MainMenu and then reads console lines, each of which Run
 * turns into one simulated input: a button press, typed text, a pointer drag, a held key, some
 * passing frames or a printed view of the screen. Most commands end with an engine frame, so what
 * they cause takes effect before the next line is read. Buttons and fields are found by object
 * name among active objects, and any object whose own scale, or an ancestor's, has a zero axis is
 * treated as hidden, because the scenes hide some panels that way. Begin has to run before Run,
 * since it fills EngineLoop.scenes, which Load indexes. The Make, Picture, Label, Tap and Hide
 * helpers at the end are the building blocks both scene builders use.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: builds MainMenu (scene 0) and plays it, reading typed commands that stand for taps, drags, keys and
/// passing time, one a line. BattleField (scene 1) is built when the game loads it.
/// </summary>
public static class Game
{
    public static void Main()
    {
        // Begin runs one frame after loading, so the Awake and Start of MainMenu's scripts have
        // run before the first command is read.
        Begin();
        string line;
        // The loop ends when input runs out (ReadLine gives null) or when Run returns false for
        // quit, and PlayerPrefs.Save below runs in both cases.
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
        PlayerPrefs.Save();
    }

    public static void Begin()
    {
        // The order matters: Load(0) builds MainMenu, and a load of index 1 builds BattleField.
        EngineLoop.scenes = new Action[] { MainMenuScene.Build, BattleFieldScene.Build };
        EngineLoop.Load(0);
        EngineLoop.Frame();
    }

    /// <summary>
    /// Runs one typed command; false when the game is to end.
    /// </summary>
    public static bool Run(string line)
    {
        // Splitting into at most two parts keeps the command word apart from a rest that may
        // itself hold spaces: "type NickInput ab cd" gives the rest "NickInput ab cd".
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        // For drag the rest is split again: "drag Hand0 540 900" gives the args Hand0, 540 and
        // 900.
        var args = rest.Split(' ');
        switch (words[0])
        {
            case "click":
                // The first shown object with that name that also has a Button is the one pressed,
                // so an object with the same name but no Button does not block the search.
                var button = EngineLoop.Active().Where(g => g.name == rest && !Hidden(g)).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
                if (button == null || !button.interactable)
                {
                    Console.WriteLine("nothing happens: " + rest + (button == null ? " is not shown" : " can't be pressed"));
                }
                else
                {
                    // The button is selected before its listeners run, so a listener that reads
                    // currentSelectedGameObject can tell which button was tapped.
                    EventSystem.current.currentSelectedGameObject = button.gameObject;
                    button.onClick.Invoke();
                }
                break;
            case "type":
                var field = Shown(args[0])?.GetComponent<Text>();
                if (field != null)
                {
                    // The text after the name keeps its inner spaces: for the rest "NickInput ab
                    // cd", args[0] is "NickInput", and the trimmed substring is "ab cd".
                    field.text = rest.Substring(args[0].Length).Trim();
                }
                break;
            case "drag":
                // The target point is in screen coordinates, and it is parsed with the invariant
                // culture, so a decimal point is always written as a dot.
                Drag(Shown(args[0]), new Vector3(Number(args[1]), Number(args[2])));
                break;
            case "key":
                // The key counts as held for this one frame only, and the early return skips the
                // extra frame that other commands get.
                Input.held.Add(rest);
                EngineLoop.Frame();
                Input.held.Clear();
                return true;
            case "wait":
                // The frame count is the seconds divided by deltaTime, rounded, with a minimum of
                // one: with 0.02 s frames, "wait 1" runs 50 frames and "wait 0" runs 1.
                for (int i = 0; i < Math.Max(1, Math.Round(Number(rest) / Time.deltaTime)); i++)
                {
                    EngineLoop.Frame();
                }
                return true;
            case "show":
                // A frame runs before printing, so the view shows what this command caused.
                EngineLoop.Frame();
                Show();
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        // Click, type, drag and unknown commands all get this frame, which lets newly shown
        // scripts start and pending destroys finish.
        EngineLoop.Frame();
        return true;
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static bool Hidden(GameObject g)
    {
        // Walks up from the object to its root, and a zero x or y scale at any level hides it,
        // even though the object stays active.
        for (var t = g.transform; t != null; t = t.parent)
        {
            if (t.localScale.x == 0 || t.localScale.y == 0)
            {
                return true;
            }
        }
        return false;
    }

    static GameObject Shown(string name)
    {
        // Any component will do here, not only a Button, and when several shown objects share a
        // name, the first one in EngineLoop's object list is taken.
        var shown = EngineLoop.Active().FirstOrDefault(g => g.name == name && !Hidden(g));
        if (shown == null)
        {
            Console.WriteLine("nothing happens: " + name + " is not shown");
        }
        return shown;
    }

    /// <summary>
    /// Press on the object, move the pointer to the screen point over five frames, release. A scroll view's content
    /// follows the pointer and its event trigger hears the drag begin and end; anything else hears OnMouseDrag and
    /// OnMouseUp.
    /// </summary>
    static void Drag(GameObject target, Vector3 to)
    {
        if (target == null)
        {
            return;
        }
        var camera = Camera.main;
        var scroll = target.GetComponent<ScrollRect>();
        var trigger = target.GetComponent<EventTrigger>();
        // The press starts at the object's own screen point, wherever on the object the user would
        // have pressed.
        var from = camera.WorldToScreenPoint(target.transform.position);
        Input.mousePosition = from;
        trigger?.beginDrag();
        for (int step = 1; step <= 5; step++)
        {
            var last = Input.mousePosition;
            // The pointer moves in five equal steps: from (540, 960) to (540, 460) it passes y =
            // 860, 760, 660, 560 and 460.
            Input.mousePosition = from + (to - from) * (step / 5f);
            if (scroll != null)
            {
                // The content moves by the world distance of this step alone, so it follows the
                // pointer instead of jumping to it.
                scroll.content.position += camera.ScreenToWorldPoint(Input.mousePosition) - camera.ScreenToWorldPoint(last);
            }
            else
            {
                EngineLoop.Message(target, "OnMouseDrag");
            }
            EngineLoop.Frame();
        }
        trigger?.endDrag();
        // OnMouseUp is sent to scroll views as well, after endDrag.
        EngineLoop.Message(target, "OnMouseUp");
    }

    /// <summary>
    /// Prints each shown object that shows something, at its screen point, as the frame just run left it.
    /// </summary>
    static void Show()
    {
        foreach (var g in EngineLoop.Active().Where(g => !Hidden(g)))
        {
            var image = g.GetComponent<Image>();
            var text = g.GetComponent<Text>();
            var slider = g.GetComponent<Slider>();
            var button = g.GetComponent<Button>();
            // Objects with none of these four components only group others, and they are not
            // printed.
            if (image == null && text == null && slider == null && button == null)
            {
                continue;
            }
            var at = Camera.main.WorldToScreenPoint(g.transform.position);
            string line = g.name + " (" + Math.Round(at.x) + ", " + Math.Round(at.y) + ")";
            if (image != null && image.enabled && image.sprite != null)
            {
                // A red channel below 1 is printed as dark.
                line += " [" + image.sprite.name + (image.color.r < 1 ? ", dark]" : "]");
            }
            if (text != null)
            {
                line += " \"" + text.text + "\"";
            }
            if (slider != null)
            {
                line += " " + slider.value + "/" + slider.maxValue;
            }
            if (button != null)
            {
                line += button.interactable ? " (button)" : " (button, can't be pressed)";
            }
            // Any scale other than 1 is printed: the chest pictures, for example, show "scale
            // 255".
            if (g.transform.localScale.x != 1)
            {
                line += " scale " + Math.Round(g.transform.localScale.x, 1);
            }
            Console.WriteLine(line);
        }
    }

    // What the scene builders use: an object placed in its parent, a picture, a text and a button.
    public static GameObject Make(string name, Transform parent, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        // A null parent leaves the object at the root of the scene.
        made.transform.SetParent(parent);
        // The position is local, so for children of a canvas, x and y are canvas pixels from the
        // parent.
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    public static Image Picture(string name, Transform parent, string sprite, float x = 0, float y = 0)
    {
        var image = Make(name, parent, x, y).AddComponent<Image>();
        image.sprite = new Sprite { name = sprite };
        return image;
    }

    public static Text Label(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        var label = Make(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Button Tap(string name, Transform parent, Action onClick, float x = 0, float y = 0)
    {
        var button = Make(name, parent, x, y).AddComponent<Button>();
        // A null action gives a button with no listener.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    public static GameObject Hide(Component part)
    {
        // Hide deactivates the object instead of scaling it to zero, so Active, and with it click
        // and Show, no longer reach it at all.
        part.gameObject.SetActive(false);
        return part.gameObject;
    }
}
