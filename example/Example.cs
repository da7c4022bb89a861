// Does Unity's part for the game: loads a scene of the build, runs the steps with the keys typed
// to it, and prints a status line after each line of keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
    /// <summary>
    /// Words a line may use for keys; a line's last word is the step count, and "wait" alone holds
    /// no keys.
    /// </summary>
    private static readonly Dictionary<string, KeyCode> keyNames = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["jump"] = KeyCode.Space, ["e"] = KeyCode.E
    };

    public static void Main(string[] args)
    {
        // Makes the "0.00" formats print a period whatever the machine's locale, since the tests
        // parse these numbers with the invariant culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // The first argument is the build index to start in, 0 by default; int.Parse throws on a
        // non-number, and an index that no scene registered only prints an error.
        SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        int steps = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string[] keys = words.SkipLast(1).ToArray();
            bool wait = keys.Length == 1 && keys[0] == "wait";
            // Rejects an empty line, a last word that is not a count of zero or more, and unknown
            // keys. For "right e 20" the keys are right and e and the count is 20, while a bare
            // "20" passes with no keys, like a wait.
            if (words.Length == 0 || !int.TryParse(words[^1], out int count) || count < 0 || !wait && !keys.All(keyNames.ContainsKey))
            {
                Console.WriteLine("not keys (left, right, jump, e) and steps, nor wait and steps: " + line);
                continue;
            }
            // Replaces the held set, so any key left off this line is released.
            Input.Hold(wait ? new KeyCode[0] : keys.Select(k => keyNames[k]).ToArray());
            for (int i = 0; i < count; i++)
                Engine.Step();
            steps += count;
            // Time is the total step count times 0.02 s, so 160 steps print "time 3.20".
            Console.WriteLine("time " + (steps * Time.deltaTime).ToString("0.00") + " | scene " + Scenes.current
                + " | level " + LevelsSelector.GetLevel()
                + " | player " + (Scenes.player == null ? "-" : Show(Scenes.player.transform.position) + (Scenes.player.spriteRenderer.flipX ? " facing left" : " facing right"))
                + " | carrying " + BricksManager.hasBrick
                + " | music " + (Scenes.music == null ? "-" : Scenes.music.volume.ToString("0.00"))
                + " | camera " + (Scenes.camera == null ? "-" : Show(Scenes.camera.position)));
        }
    }

    private static string Show(Vector3 position)
    {
        return "(" + position.x.ToString("0.00") + ", " + position.y.ToString("0.00") + ")";
    }
}
