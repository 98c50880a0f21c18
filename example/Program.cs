using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part for the engine stand-in. Loads "StartScene", then reads one
/// command a line (click, move X Z, press NAME, wait SECONDS) and prints a status after each.
/// </summary>
static class Program
{
    static void Main()
    {
        Scenes.Register();
        Engine.Load("StartScene");
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            if (word[0] == "click") Engine.Click();
            else if (word[0] == "move" && word.Length == 3) Engine.Move(Number(word[1]), Number(word[2]));
            else if (word[0] == "press" && word.Length == 2 && !Engine.Press(word[1])) Console.WriteLine("no button shown: " + word[1]);
            else if (word[0] == "wait" && word.Length == 2) Engine.Run(Number(word[1]));
            else if (word[0] != "press") Console.WriteLine("commands: click, move X Z, press NAME, wait SECONDS");
            Console.WriteLine(Status());
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// The scene, the player's HP and place, the monsters, and every shown text.
    /// </summary>
    static string Status()
    {
        GameObject player = GameObject.FindWithTag("player");
        Charactor charactor = player?.GetComponent<Charactor>();
        string hp = charactor == null ? "" : " HP " + charactor.PlayerHP.ToString(CultureInfo.InvariantCulture);
        string place = player == null ? "" : " at " + player.transform.position;
        string texts = string.Join(" | ", Engine.All<Text>().Select(t => t.text));
        return $"[{Engine.Scene}]{hp}{place} monsters {GameObject.FindGameObjectsWithTag("monster").Length}: {texts}";
    }
}
