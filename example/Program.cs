// The start: plays the game the way a player would and prints what the screens show.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main(string[] args) {
        Scenes.Setup(Path.GetFullPath(args[0]));
        Directory.CreateDirectory(Application.persistentDataPath);
        Application.LoadLevel(1);
        Engine.Frame();
        Console.WriteLine($"Level {Application.loadedLevel} loaded; holding right");
        ControllerMgr player = GameObject.FindGameObjectWithTag("Player").GetComponent<ControllerMgr>();
        Input.axes["Horizontal"] = 1;
        while (!player.GamePassed) Engine.Frame();
        Input.axes.Clear();
        Engine.Frame();
        Text time = GameObject.Find("/Canvas/GameEnd/Level Passed/YourTimeText").GetComponent<Text>();
        Text best = GameObject.Find("/Canvas/GameEnd/Level Passed/YourBestText").GetComponent<Text>();
        string stars = string.Concat(new[] { player.Star1, player.Star2, player.Star3 }.Select(s => s.color.r == 1 ? "*" : "."));
        Console.WriteLine($"Level passed: your time {time.text}, your best {best.text}, stars {stars}");
        Console.WriteLine($"Data.cjr, level 1: {File.ReadLines(Application.persistentDataPath + "/Data.cjr").First()}");
        player.FuncNextLevel();
        Engine.Frame();
        Console.WriteLine($"Next level: level {Application.loadedLevel} loaded");
    }
}
