using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The start: loads the game's scene into the engine stand-in and plays it from typed commands, one
/// a line, until standard input ends.
/// </summary>
public static class Program
{
    private static readonly string[] _actions = { "Movement", "Interact", "DpadUp", "DpadDown", "DpadLeft", "DpadRight" };

    public static void Main()
    {
        GameScene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// wait SECONDS | press space | pN ACTION [X Y] | look
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            EngineHost.Run(seconds);
        }
        else if (words.Length == 2 && words[0] == "press" && words[1] == "space")
        {
            EngineHost.Press(KeyCode.Space);
        }
        else if (words.Length == 1 && words[0] == "look")
        {
            EngineHost.Look();
        }
        else if (words.Length >= 2 && (words[0] == "p1" || words[0] == "p2") && Array.IndexOf(_actions, words[1]) >= 0)
        {
            Act(words[0][1] - '1', words);
        }
        else if (words.Length > 0)
        {
            EngineHost.Log("unknown command: " + line.Trim());
        }
    }

    /// <summary>
    /// Delivers the action as PlayerInput does, as the message On&lt;ACTION&gt;.
    /// </summary>
    private static void Act(int player, string[] words)
    {
        object value = 1f;
        if (words[1] == "Movement")
        {
            if (words.Length != 4 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                || !float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            {
                EngineHost.Log("unknown command: " + string.Join(" ", words));
                return;
            }
            value = new Vector2(x, y);
        }
        IReadOnlyList<PlayerInput> players = PlayerInput.all;
        if (player >= players.Count)
        {
            EngineHost.Log("player " + (player + 1) + " has not joined");
            return;
        }
        players[player].gameObject.SendMessage("On" + words[1], new InputValue(value));
    }
}
