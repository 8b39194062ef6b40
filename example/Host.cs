/*
 * Plays the part of the player on the running scene. Click, Down, Move, Up, Swipe and Key each
 * apply one input through Unity's Button, Input or event interfaces and then advance the engine
 * one frame. Objects are looked up by name, and a failed lookup prints a line starting with "no"
 * and returns false. Show prints the active hierarchy, one indented line per object with its text,
 * sprite, fill, colour, position and lean.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/// <summary>
/// The player's input as the example's commands give it: frames of game time, clicks, mouse drags,
/// swipes, keys and dialog answers, and a print of what the screen holds.
/// </summary>
public static class Host
{
    /// <summary>
    /// One frame lasts 1/60 s; Wait and every one-frame step use it.
    /// </summary>
    public const float Frame = 1f / 60;

    public static void Wait(float seconds)
    {
        // Rounds to whole frames, so wait 0.5 runs 30 frames of 1/60 s. It stops early once the
        // engine asks to quit.
        for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.quitRequested; i++) Engine.RunFrame(Frame);
    }

    public static bool Click(string name)
    {
        // GameObject.Find only returns active objects, so a button under an inactive parent
        // reports no button.
        GameObject go = GameObject.Find(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no button " + name);
            return false;
        }
        // Invokes the click listeners directly, then runs one frame before the next command.
        button.onClick.Invoke();
        Engine.RunFrame(Frame);
        return true;
    }

    // The mouse goes over the object with the button held.
    public static bool Down(string name) { return Mouse(name); }
    /// <summary>
    /// Move is the same call as Down: both press at the named object, so a drag is down, move, up.
    /// </summary>
    public static bool Move(string name) { return Mouse(name); }

    public static void Up()
    {
        Input.SetMouse(Input.mousePosition, false);
        Engine.RunFrame(Frame);
    }

    static bool Mouse(string name)
    {
        GameObject go = Found(name);
        if (go == null) return false;
        Input.SetMouse(Camera.main.WorldToScreenPoint(go.transform.position), true);
        Engine.RunFrame(Frame);
        return true;
    }

    public static bool Swipe(string name, string direction)
    {
        GameObject go = Found(name);
        if (go == null) return false;
        Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
        // A drag from screen centre 300 pixels to the left, or to the right for any other
        // direction word; ScrollRectSnap reads a left drag as the next page.
        PointerEventData data = new PointerEventData { pressPosition = start, position = start + new Vector2(direction == "left" ? -300 : 300, 0) };
        // Only the end-drag handlers on the named object itself are called, not those of its
        // parents or children.
        foreach (IEndDragHandler handler in go.GetComponents<IEndDragHandler>()) handler.OnEndDrag(data);
        Engine.RunFrame(Frame);
        return true;
    }

    public static bool Key(string name)
    {
        KeyCode key;
        // Parses a KeyCode member name such as Space; this Enum.TryParse overload is
        // case-sensitive.
        if (!Enum.TryParse(name, out key))
        {
            Console.WriteLine("no key " + name);
            return false;
        }
        Input.PressKey(key);
        Engine.RunFrame(Frame);
        return true;
    }

    public static bool Dialog(string label)
    {
        if (NPBinding.UI.AnswerDialog(label)) return true;
        Console.WriteLine("no dialog button " + label);
        return false;
    }

    static GameObject Found(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) Console.WriteLine("no object " + name);
        return go;
    }

    /// <summary>The active hierarchy, below the object if one is named.</summary>
    public static string Show(string name = null)
    {
        StringBuilder text = new StringBuilder();
        if (name == null)
        {
            // Every active root object, printed in the order FindObjectsOfType returns them.
            foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null)) Print(root.transform, 0, text);
        }
        else
        {
            GameObject go = Found(name);
            if (go != null) Print(go.transform, 0, text);
        }
        return text.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder text)
    {
        // An inactive object is left out together with its whole subtree.
        if (!t.gameObject.activeInHierarchy) return;
        text.Append(new string(' ', depth * 2)).Append(t.gameObject.name);
        Text label = t.GetComponent<Text>();
        if (label != null && label.enabled) text.Append(" \"").Append(label.text).Append('"');
        Image image = t.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) text.Append(" [").Append(image.sprite.name).Append(']');
        // A partly filled Image shows its fill, so fillAmount 0.25 prints filled 25%.
        if (image != null && image.enabled && image.fillAmount != 1) text.AppendFormat(CultureInfo.InvariantCulture, " filled {0:0}%", image.fillAmount * 100);
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled)
        {
            if (sprite.sprite != null) text.Append(" [").Append(sprite.sprite.name).Append(']');
            // Colour as hex: r = 1, g = 0.5, b = 0 rounds to #FF8000.
            text.AppendFormat(" #{0:X2}{1:X2}{2:X2}", (int)Math.Round(sprite.color.r * 255), (int)Math.Round(sprite.color.g * 255), (int)Math.Round(sprite.color.b * 255));
            // where it stands, and how far it leans, so that lifts, falls and shakes can be followed
            text.AppendFormat(CultureInfo.InvariantCulture, " at ({0:F2}, {1:F2})", t.position.x, t.position.y);
            // DeltaAngle maps the angle into -180..180, so 350 degrees prints as leaning -10.0.
            float lean = Mathf.DeltaAngle(0, t.eulerAngles.z);
            if (Math.Abs(lean) > 0.01f) text.AppendFormat(CultureInfo.InvariantCulture, " leaning {0:F1}", lean);
        }
        LineRenderer line = t.GetComponent<LineRenderer>();
        if (line != null && line.positionCount > 0) text.Append(" line of ").Append(line.positionCount).Append(" points");
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, text);
    }
}
