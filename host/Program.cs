// The start: `dotnet run --project host -- [level]` builds a level of the game (an index or a name, 0 when
// none), then reads commands from standard input until its end or Application.Quit, printing the engine's log.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const string Help = "commands: frames N | click X Y | touch X Y PHASE | key NAME | axis H | tilt X | send OBJECT MESSAGE OTHER | vel OBJECT X Y Z | screen | prefs";

    public static void Main(string[] args)
    {
        Levels.Register();
        Engine.Load(args.Length > 0 ? args[0] : "0");
        Console.WriteLine(Help);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine(e.Message + "\n" + Help); }
        }
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.Quit; i++) Engine.Frame();
    }

    // One command. click, touch and key give their input to one frame and run it.
    public static void Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "frames": Frames(int.Parse(w[1])); break;
            case "click": GUI.SetClick(new Vector2(F(w[1]), F(w[2]))); Frames(1); break;
            case "touch": Input.SetTouch(new Vector2(F(w[1]), F(w[2])), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true)); Frames(1); break;
            case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Frames(1); break;
            case "axis": Input.SetAxis(F(w[1])); break;
            case "tilt": Input.SetAcceleration(new Vector3(F(w[1]), 0, 0)); break;
            case "send": Send(GameObject.Find(w[1]), w[2], GameObject.Find(w[3])); break;
            case "vel": GameObject.Find(w[1]).rigidbody.velocity = new Vector3(F(w[2]), F(w[3]), F(w[4])); break;
            case "screen": foreach (string s in Engine.Drawn) Console.WriteLine(s); break;
            case "prefs": foreach (string s in Engine.Prefs()) Console.WriteLine(s); break;
            default: Console.WriteLine(Help); break;
        }
    }

    // OnTriggerEnter gets the other object's collider, OnCollisionEnter a Collision with it.
    static void Send(GameObject target, string message, GameObject other)
    {
        Collider collider = other.GetComponent<Collider>();
        if (message == "OnTriggerEnter") Engine.Send(target, message, collider);
        else if (message == "OnCollisionEnter")
            Engine.Send(target, message, new Collision { gameObject = other, contacts = new[] { new ContactPoint { otherCollider = collider } } });
        else Engine.Send(target, message);
    }
}
