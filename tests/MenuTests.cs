/*
 * Loads the menu scene, scene 0, and checks the level buttons with their stars and locks, the rule
 * for which levels are playable, and the page moves. Records writes Data.cjr with the given times
 * first and 999.999 padding up to 150 lines, before the menu is loaded. Button and World look
 * objects up by name in the loaded scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The menu scene as the example builds it.
public class MenuTests : SceneTest {
    static srcButtonLevel Button(string level) => GameObject.Find(level).GetComponent<srcButtonLevel>();
    static srcLevelSelectorController World => GameObject.Find("World1").GetComponent<srcLevelSelectorController>();

    void Records(params string[] levels) => File.WriteAllLines(folder + "/Data.cjr", levels.Concat(Enumerable.Repeat("999.999", 150 - levels.Length)));

    [Fact]
    public void Buttons_show_completed_playable_and_locked_levels_and_load_only_unlocked_ones() {
        Load(0, 1);
        // Loading the menu with no save writes 150 lines of 999.999.
        Assert.Equal(Enumerable.Repeat("999.999", 150), File.ReadAllLines(folder + "/Data.cjr"));
        Records("5.6800");
        Load(0, 1);
        // Level 1 at 5.68 shows two decimals and two stars, level 2 is open with no record, and
        // level 3 is locked, has no name and has its egg darkened.
        srcButtonLevel one = Button("1"), two = Button("2"), three = Button("3");
        Assert.Equal(("1", "5.68", true), (one.LevelName.text, one.Record.text, one.Record.enabled));
        Assert.True(one.Star2.color.r == 1 && one.Star3.color.r < 1);
        Assert.Equal(2, World.starworld1count);
        Assert.Equal(("2", false, false), (two.LevelName.text, two.Lock.enabled, two.Record.enabled));
        Assert.Equal(("", true), (three.LevelName.text, three.Lock.enabled));
        Assert.True(three.Egg.color.r < 1);
        // A locked button only plays jump and leaves scene 0 loaded, while level 2 loads scene 2.
        three.LoadLevel();
        Engine.Frame();
        Assert.Contains("jump", three.Anim.triggers);
        Assert.Equal(0, Application.loadedLevel);
        two.LoadLevel();
        Engine.Frame();
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Stars_count_the_time_saved_against_each_threshold() {
        // Times of 4, 8 and 9 give 3, 1 and 0 stars, 4 in all.
        Records("4", "8", "9");
        Load(0, 1);
        Assert.True(Button("1").Star3.color.r == 1);
        Assert.True(Button("2").Star1.color.r == 1 && Button("2").Star2.color.r < 1);
        Assert.True(Button("3").Star1.color.r < 1);
        Assert.Equal(4, World.starworld1count);
    }

    [Fact]
    public void Level_one_and_each_level_after_a_completed_one_are_playable() {
        CameraMgr camera = new GameObject("Main Camera").AddComponent<CameraMgr>();
        // updateNextLevel(2) makes level 3 playable but not 2 or 4, while level 1 is playable
        // anyway.
        camera.updateNextLevel(2);
        Assert.True(camera.checkNextLevel(1));
        Assert.False(camera.checkNextLevel(2));
        Assert.True(camera.checkNextLevel(3));
        Assert.False(camera.checkNextLevel(4));
    }

    [Fact]
    public void Pages_ease_the_level_container_and_back_moves_the_menu_camera() {
        Load(0, 1);
        // Within 200 frames group2 eases the container to -660 and selects 3, and back(2) eases it
        // to 0, selects 1 and puts the menu camera at x 40.
        World.group2();
        Engine.Frames(200);
        Assert.Equal(-660, World.GroupLevelContainer.transform.localPosition.x, 1);
        Assert.Equal("3", Selected.name);
        World.back(2);
        Engine.Frames(200);
        Assert.Equal(0, World.GroupLevelContainer.transform.localPosition.x, 1);
        Assert.Equal("1", Selected.name);
        Assert.Equal(40, Camera.main.transform.position.x, 1);
    }
}
