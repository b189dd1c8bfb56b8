// The start: stands in for the Unity player that runs the game's scene. It builds the scene ("UI Root";
// GameManager with GameManager and AudioManager; AndroidInterface), runs frames at a fixed step of game
// time and reads commands, one a line:
//   <object name> <method> [argument]   sends that message to that object, as an NGUI button does
//   key <KeyCode>                       presses that key for one frame
//   wait <seconds>                      runs that much game time
// After each command it prints what the screen shows: each active label's text and each active
// sprite's name under "UI Root", by object path. It ends at the end of its input or when the activity
// quits. Option --clearSave sets GameManager.clearSave.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class UnityPlayer
{
    /// <summary>
    /// Each frame advances a fixed 1/30 s of game time, unlike the Unity player, whose frame time
    /// varies.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    // Builds the scene and runs its first frame, in which the scene's Start runs.
    public static void Start(bool clearSave)
    {
        SceneLoop.Clear();
        new GameObject("UI Root");
        var manager = new GameObject("GameManager");
        manager.AddComponent<GameManager>().clearSave = clearSave;
        manager.AddComponent<AudioManager>();
        new GameObject("AndroidInterface").AddComponent<AndroidInterface>();
        SceneLoop.Frame(FrameTime);
    }

    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait")
        {
            // The half-frame margin stops float drift from adding a frame: "wait 1" runs exactly
            // 30 frames.
            for (float t = 0f; t < float.Parse(words[1]) - FrameTime / 2 && !SceneLoop.quit; t += FrameTime)
            {
                SceneLoop.Frame(FrameTime);
            }
        }
        else
        {
            if (words[0] == "key")
            {
                SceneLoop.PressKey(Enum.Parse<KeyCode>(words[1]));
            }
            else if (GameObject.Find(words[0]) is GameObject target && words.Length > 1)
            {
                target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
            }
            else
            {
                Console.WriteLine("no object " + words[0] + " to send a message to");
            }
            SceneLoop.Frame(FrameTime);
        }
        Console.Write(Screen());
    }

    // What the screen shows: widgets turned edge-on, scaled to nothing or outside the 1920x1080 screen are not seen.
    public static string Screen()
    {
        var screen = new StringBuilder("-- screen --\n");
        void Show(Transform t, string path, float x = 0f, float y = 0f)
        {
            double turn = Math.Cos(t.localEulerAngles.y * Math.PI / 180) * Math.Cos(t.localEulerAngles.x * Math.PI / 180);
            x += t.localPosition.x;
            y += t.localPosition.y;
            if (!t.gameObject.activeSelf || t.localScale.x == 0f || t.localScale.y == 0f || Math.Abs(turn) < 0.01 || Math.Abs(x) >= 960f || Math.Abs(y) >= 540f)
            {
                return;
            }
            foreach (var label in t.gameObject.GetComponents<UILabel>().Where(w => w.enabled))
            {
                screen.AppendLine(path + " \"" + label.text + "\"");
            }
            foreach (var sprite in t.gameObject.GetComponents<UISprite>().Where(w => w.enabled))
            {
                screen.AppendLine(path + " [" + sprite.spriteName + "]");
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Show(t.GetChild(i), path + "/" + t.GetChild(i).name, x, y);
            }
        }
        var root = GameObject.Find("UI Root").transform;
        for (int i = 0; i < root.childCount; i++)
        {
            Show(root.GetChild(i), root.GetChild(i).name);
        }
        return screen.ToString();
    }

    static void Main(string[] args)
    {
        Start(args.Contains("--clearSave"));
        Console.Write(Screen());
        string line;
        while (!SceneLoop.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }
}
