// Stand-in for the Unity player: it puts GameMain into the scene, runs one frame (Start, Update,
// LateUpdate) after each typed command, and prints the screen. It is not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>Loads the scene anew: only a GameMain object in it, then the first frame.</summary>
    public static void Start()
    {
        GameObject.s_Scene.ToList().ForEach(UnityEngine.Object.Destroy);
        new GameObject("GameMain").AddComponent<GameMain>();
        RunFrame();
        Print();
    }

    /// <summary>
    /// "click NAME" presses the active button NAME; "drag NAME DX DY" drags over the active object
    /// NAME for one frame with the mouse moved by DX,DY. Then one frame runs and the screen prints.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject target = words.Length > 1 ? Active().FirstOrDefault(gameObject => gameObject.name == words[1]) : null;
        Button button = target?.GetComponent<Button>();
        EventTrigger trigger = target?.GetComponent<EventTrigger>();
        if (words.Length == 2 && words[0] == "click" && button != null)
        {
            if (button.interactable)
            {
                button.onClick.Invoke();
            }
            else
            {
                Console.WriteLine(words[1] + " is not interactable");
            }
        }
        else if (words.Length == 4 && words[0] == "drag" && trigger != null)
        {
            trigger.Execute(EventTriggerType.Drag, new BaseEventData());
            Input.s_MouseX = float.Parse(words[2]);
            Input.s_MouseY = float.Parse(words[3]);
            RunFrame();
            Input.s_MouseX = Input.s_MouseY = 0;
            trigger.Execute(EventTriggerType.EndDrag, new BaseEventData());
        }
        else
        {
            Console.WriteLine("no such command or active object; commands: click NAME, drag NAME DX DY");
        }
        RunFrame();
        Print();
    }

    internal static void RunFrame()
    {
        List<MonoBehaviour> fresh;
        while ((fresh = Behaviours().FindAll(behaviour => !behaviour.m_Started)).Count > 0)
        {
            foreach (MonoBehaviour behaviour in fresh)
            {
                behaviour.m_Started = true;
                behaviour.Send("Start");
            }
        }
        Behaviours().ForEach(behaviour => behaviour.Send("Update"));
        Behaviours().ForEach(behaviour => behaviour.Send("LateUpdate"));
    }

    private static List<MonoBehaviour> Behaviours()
    {
        return GameObject.s_Scene.ToList().SelectMany(root => root.Behaviours(true)).ToList();
    }

    private static List<GameObject> Active()
    {
        return GameObject.s_Scene.ToList().SelectMany(root => root.Tree(true)).ToList();
    }

    /// <summary>The active objects as a tree, with texts, buttons that are off, and cameras.</summary>
    private static void Print()
    {
        foreach (GameObject gameObject in Active())
        {
            string line = new string(' ', 2 * Depth(gameObject.transform)) + gameObject.name;
            Text text = gameObject.GetComponent<Text>();
            Button button = gameObject.GetComponent<Button>();
            if (text != null)
            {
                line += " \"" + text.text + "\"";
            }
            if (button != null && !button.interactable)
            {
                line += " (not interactable)";
            }
            if (gameObject.GetComponent<Camera>() != null)
            {
                line += " at " + gameObject.transform.position;
            }
            Console.WriteLine(line);
        }
        Console.WriteLine("> click NAME | drag NAME DX DY");
    }

    private static int Depth(Transform transform)
    {
        return transform.m_Parent == null ? 0 : 1 + Depth(transform.m_Parent);
    }
}
