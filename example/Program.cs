using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads 0_MainMenu, then plays typed lines: "&lt;object&gt; &lt;method&gt; [number]", "enter &lt;object&gt; &lt;other&gt;",
/// "wait &lt;seconds&gt;" and "show &lt;object&gt;", printing a status line after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("0_MainMenu");
        Engine.Frame(1f / 60);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            try { Play(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            Console.WriteLine("[{0}] Car {1} Level {2} levelConditions {3} | car_selection {4} life {5} win {6} gameover {7}",
                Engine.scene, PlayerPrefs.GetInt("Car"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("levelConditions"),
                GameManager.Instance.car_selection, GameManager.Instance.life, GameManager.Instance.win, GameManager.Instance.gameover);
        }
    }

    static void Play(string[] words)
    {
        if (words[0] == "wait" && words.Length == 2) { Engine.Run(float.Parse(words[1])); return; }
        GameObject target = Find(words[0] == "show" ? string.Join(" ", words.Skip(1)) : words[0] == "enter" ? words[1] : words[0]);
        if (words[0] == "show") { Show(target); return; }
        if (words[0] == "enter" && words.Length == 3) target.SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
        else if (words.Length == 2) target.SendMessage(words[1]);
        else if (words.Length == 3) target.SendMessage(words[1], int.Parse(words[2]));
        else throw new FormatException("can't read that line");
        // A scene that this frame loaded gets its first frame too, as before a player can press.
        int loads = Engine.loads;
        Engine.Frame(1f / 60);
        if (Engine.loads != loads) Engine.Frame(1f / 60);
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    static void Show(GameObject go)
    {
        Console.WriteLine("{0}: active {1} position {2} scale {3}", go.name, go.activeSelf, go.transform.localPosition, go.transform.localScale);
        foreach (Component c in go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go && !(c is Transform)))
        {
            var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            var values = c.GetType().GetFields(flags).Select(f => f.Name + " " + f.GetValue(c))
                .Concat(c.GetType().GetProperties(flags).Select(p => p.Name + " " + p.GetValue(c)));
            if (c is Behaviour b) values = values.Prepend("enabled " + b.enabled);
            Console.WriteLine("  {0}: {1}", c.GetType().Name, string.Join(", ", values));
        }
    }
}
