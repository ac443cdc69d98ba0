// The start: plays the game the way a player would and prints what the screens show.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Setup must come first: it resets the engine, which clears the build order, and only then sets
/// the save folder that the next line creates. The path is made absolute so that Data.cjr is
/// written where the later read looks for it.
/// </summary>
public static class Program {
    public static void Main(string[] args) {
        Scenes.Setup(Path.GetFullPath(args[0]));
        Directory.CreateDirectory(Application.persistentDataPath);
        // LoadLevel only marks the scene as pending, and the menu is built at the start of the
        // first of these frames. The remaining frames run its Awake and Start before ShowMenu
        // reads the buttons.
        Application.LoadLevel(0);
        Engine.Frames(5);
        ShowMenu();

        srcLevelSelectorController world = GameObject.Find("World1").GetComponent<srcLevelSelectorController>();
        world.group2();
        // The menu camera eases by 4 × 0.02 = 8% of the remaining gap each frame, so 60 frames
        // leave about 0.92^60 ≈ 0.7% of the distance.
        Engine.Frames(60);
        Console.WriteLine($"Page 2: level container at x {world.GroupLevelContainer.transform.localPosition.x:F1}, button {Selected} selected");
        world.back(1);
        Engine.Frames(60);
        Console.WriteLine($"Back: level container at x {world.GroupLevelContainer.transform.localPosition.x:F1}, button {Selected} selected, menu camera at x {Camera.main.transform.position.x:F1}");

        Button("3").LoadLevel();
        Engine.Frame();
        Console.WriteLine($"Clicked level 3: it plays \"{Button("3").Anim.triggers.Last()}\"; scene {Application.loadedLevel} stays");
        Button("1").LoadLevel();
        Engine.Frame();
        Console.WriteLine($"Clicked level 1: level {Application.loadedLevel} loaded; holding right");
        ControllerMgr player = GameObject.FindGameObjectWithTag("Player").GetComponent<ControllerMgr>();
        // Input.axes is only read, never reset by the engine, so the axis stays held on every
        // frame until it is cleared.
        Input.axes["Horizontal"] = 1;
        while (!player.GamePassed) Engine.Frame();
        Input.axes.Clear();
        // This frame runs with no input left after the pass.
        Engine.Frame();
        Console.WriteLine($"Level passed: your time {player.FinalTime.text}, your best {player.BestTime.text}, stars {Stars(player.Star1, player.Star2, player.Star3)}");
        // The first line of Data.cjr is printed as level 1's row.
        Console.WriteLine($"Data.cjr, level 1: {File.ReadLines(Application.persistentDataPath + "/Data.cjr").First()}");
        player.FuncNextLevel();
        Engine.Frame();
        Console.WriteLine($"Next level: level {Application.loadedLevel} loaded; back to the menu");
        GameObject.FindGameObjectWithTag("Player").GetComponent<ControllerMgr>().FuncExitToMainMenu();
        Engine.Frames(5);
        ShowMenu();
    }

    static string Selected => GameObject.Find("EventSystem").GetComponent<EventSystem>().currentSelectedGameObject.name;
    static srcButtonLevel Button(string level) => GameObject.Find(level).GetComponent<srcButtonLevel>();
    /// <summary>
    /// A star counts as lit only when its red channel is exactly 1. Stars with red 1, 1 and 0.5
    /// give "**.".
    /// </summary>
    static string Stars(params Image[] stars) => string.Concat(stars.Select(s => s.color.r == 1 ? "*" : "."));

    static void ShowMenu() {
        Console.WriteLine($"Menu (scene {Application.loadedLevel}):");
        foreach (string level in new[] { "1", "2", "3" }) {
            srcButtonLevel button = Button(level);
            // A locked button shows only its egg, grey while the egg's red is below 1. An unlocked
            // one shows its level name.
            string shown = button.Lock.enabled ? $"locked, egg {(button.Egg.color.r < 1 ? "grey" : "lit")}" : "level " + button.LevelName.text;
            if (button.Record.enabled) shown += $", record {button.Record.text}, stars {Stars(button.Star1, button.Star2, button.Star3)}";
            Console.WriteLine($"  button {level}: {shown}");
        }
        Console.WriteLine($"  World 1 stars: {GameObject.Find("World1").GetComponent<srcLevelSelectorController>().starworld1count}");
        Console.WriteLine("  Online records (level | best | yours):");
        // Child 0 of each line is the Back image. Children 1 to 3 are the Level, Best and Yours
        // texts, in the order Scenes makes them.
        foreach (GameObject line in GameObject.FindGameObjectsWithTag("Record_Line"))
            Console.WriteLine("    " + string.Join(" | ", Enumerable.Range(1, 3).Select(i => line.transform.GetChild(i).GetComponent<Text>().text)));
    }
}
