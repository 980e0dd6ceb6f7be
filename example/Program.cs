// The start: does Unity's part for the game. It loads scene GameStart, then reads one command a line
// (send OBJECT MESSAGE, frames N, key W, touch, hit OBJECT, show OBJECT, load SCENE) until the input
// ends or the game quits.
using System;
using System.Linq;
using UnityEngine;

Scenes.Register();
Load("GameStart");
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    GameObject target = words.Length > 1 ? GameObject.Find(words[1]) ?? Host.objects.FirstOrDefault(o => o.name == words[1]) : null;
    switch (words.FirstOrDefault())
    {
        case null:
            break;
        case "send" when target != null && words.Length > 2:
            target.SendMessage(words[2]);
            break;
        case "frames" when words.Length > 1 && int.TryParse(words[1], out int count):
            for (; count > 0 && !Host.quit; count--)
                Host.Frame();
            break;
        case "key" when words.Length > 1 && Enum.TryParse(words[1], out KeyCode key):
            Host.Hold(key);
            break;
        case "touch":
            Host.Touch();
            break;
        case "hit" when target != null && GameObject.Find("Player") != null:
            Host.Collide(GameObject.Find("Player"), target);
            break;
        case "show" when target != null:
            Console.WriteLine(Scenes.Describe(target));
            break;
        case "load" when words.Length > 1:
            Load(words[1]);
            break;
        default:
            Console.WriteLine($"unknown command or object: {line}");
            break;
    }
}

// A scene is loaded and its scripts started, as before a player can press anything.
static void Load(string scene)
{
    Host.Load(scene);
    Host.Frame();
}
