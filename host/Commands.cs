/*
 * Turns each typed line into player input for the running scenes. Run hands the line to Execute
 * and prints any exception as one error line, so a bad command never ends the read loop. For call,
 * set, drag and hit, Execute first finds the named object, then acts and steps one more frame of
 * FrameTime. Find, Call and Show read the Engine's object list and use reflection. The scene
 * builder fills sliderDrops, and the set command reads it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The typed commands: each stands for what a player does, and all but frames and show are
/// followed by one frame.
/// </summary>
public static class Commands
{
    /// <summary>
    /// One sixtieth of a second, about 0.0167, given to every Engine.Frame call here.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>What the scene wires to the end of a drag on each slider.</summary>
    public static readonly Dictionary<Slider, Action> sliderDrops = new Dictionary<Slider, Action>();

    public static void Run(string line)
    {
        try
        {
            // A missing word, as in a bare "frames", throws IndexOutOfRangeException, and a bad
            // number throws FormatException; both end up in the catch below.
            Execute(line);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    static void Execute(string line)
    {
        // RemoveEmptyEntries splits "set  Slider   0.5" into three words, and a blank line into
        // none.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        GameObject target = null;
        // Only call, set, drag and hit name an object in words[1], and the && leaves target unset
        // for the other commands. For a call to SetActive, hidden objects count too, so "call
        // Panel SetActive true" can reach an inactive Panel. A hit also needs words[2] to name an
        // active object.
        string missing = new[] { "call", "set", "drag", "hit" }.Contains(words[0]) && (target = Find(words[1], words[0] == "call" && words[2] == "SetActive")) == null ? words[1]
            : words[0] == "hit" && Find(words[2]) == null ? words[2] : null;
        if (missing != null)
        {
            Console.WriteLine("no active object " + missing);
            return;
        }
        switch (words[0])
        {
            case "frames":
                // "frames 3" steps three frames, and zero or a negative count steps none. Frames
                // and show return here, before the trailing frame.
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Engine.Frame(FrameTime);
                return;
            case "show":
                Show(words.Length > 1 ? words[1] : null);
                return;
            case "call":
                Call(target, words[2], words.Length > 3 ? words[3] : null);
                break;
            case "set":
                Slider slider = target.GetComponent<Slider>();
                slider.value = Number(words[2]);
                // The slider is held for a frame before it is released.
                Engine.Frame(FrameTime);
                Action drop;
                // The drop runs only for sliders registered in sliderDrops; any other slider just
                // keeps its new value. With the frame after the switch, set takes two frames in
                // all.
                if (sliderDrops.TryGetValue(slider, out drop))
                    drop();
                break;
            case "drag":
                // Only enabled scripts that implement IDragHandler get the drag, and the delta is
                // horizontal only: "drag X -50" passes (-50, 0).
                foreach (IDragHandler handler in target.GetComponents<MonoBehaviour>().Where(script => script.enabled).OfType<IDragHandler>())
                    handler.OnDrag(new PointerEventData { delta = new Vector2(Number(words[2]), 0f) });
                break;
            case "axis":
                Input.SetAxis(words[1], Number(words[2]));
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(words[1]), 0f, 0f);
                break;
            case "hit":
                // SendMessage hands words[2]'s Collider to each OnTriggerEnter on the target's
                // scripts, as if the two had touched.
                target.SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        // Every command that breaks out of the switch ends with this one frame.
        Engine.Frame(FrameTime);
    }

    static float Number(string text)
    {
        // Invariant culture, so "0.5" reads as one half whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The first active object of that name; with hiddenToo a hidden one when none is active, as a
    /// control wired to GameObject.SetActive reaches one.
    /// </summary>
    public static GameObject Find(string name, bool hiddenToo = false)
    {
        // OrderBy puts active objects first, because false sorts before true, and it keeps the
        // list order among equals. Without hiddenToo, the predicate then accepts only an active
        // object, so null means no object of that name is active.
        return Engine.Objects.Where(go => go.name == name).OrderBy(go => !go.activeInHierarchy)
            .FirstOrDefault(go => hiddenToo || go.activeInHierarchy);
    }

    /// <summary>A tap on a control wired to that method; a control that is not interactable takes no tap.</summary>
    static void Call(GameObject target, string methodName, string argument)
    {
        Button button = target.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            Console.WriteLine(target.name + " is not interactable");
            return;
        }
        // The GameObject itself is searched before its scripts, so a GameObject method such as
        // SetActive wins over a script method with the same name and parameter count. Disabled
        // scripts are not skipped here.
        foreach (object script in new object[] { target }.Concat(target.GetComponents<MonoBehaviour>()))
        {
            // Only public methods are seen, matched by name and by taking either no parameter or
            // exactly one.
            MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
            if (method == null)
                continue;
            // For example, "call Door SetActive false" converts "false" to the bool false for
            // SetActive(bool).
            object[] args = argument == null ? new object[0]
                : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the called method is printed in full, and the search
                // still stops at this first match.
                Console.WriteLine(e.InnerException);
            }
            return;
        }
        Console.WriteLine(target.name + " has no method " + methodName);
    }

    static void Show(string name)
    {
        if (name == null)
        {
            // With no name given, this prints a summary of the scene state instead of one object.
            Console.WriteLine("objects: " + string.Join(", ", Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.name)));
            Console.WriteLine("timeScale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + " volume: " + AudioListener.volume.ToString(CultureInfo.InvariantCulture));
            Console.WriteLine("skybox: " + (RenderSettings.skybox == null ? "none" : RenderSettings.skybox.name) + " fog: " + RenderSettings.fogColor);
            return;
        }
        // Hidden objects are shown too, and they print active: False.
        GameObject go = Find(name, true);
        if (go == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Console.WriteLine(name + " active: " + go.activeInHierarchy + " position: " + go.transform.position + " rotation: " + go.transform.rotation.eulerAngles);
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Known UI, render and audio types print their main values. Any other component prints
            // its public fields as name=value pairs.
            string values = c is Text ? "\"" + ((Text)c).text + "\" size " + ((Text)c).fontSize + " " + ((Text)c).color
                : c is Image ? Name(((Image)c).sprite) + " " + ((Image)c).color + " fill " + ((Image)c).fillAmount + " enabled " + ((Image)c).enabled
                : c is Slider ? ((Slider)c).value.ToString(CultureInfo.InvariantCulture)
                : c is Button ? "interactable " + ((Button)c).interactable
                : c is Renderer ? Name(((Renderer)c).material)
                : c is Shadow ? ((Shadow)c).effectColor + " " + ((Shadow)c).effectDistance
                : c is AudioSource ? "playing " + ((AudioSource)c).isPlaying
                : string.Join(" ", c.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(c)));
            Console.WriteLine("  " + c.GetType().Name + " " + values);
        }
    }

    static string Name(UnityEngine.Object obj)
    {
        return obj == null ? "none" : obj.name;
    }
}
