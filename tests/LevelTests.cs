/*
 * Plays the level scene one frame at a time and checks the player controller, its canvases, saved
 * times, stars, camera and the level's moving hazards. Each test loads a scene through Load, which
 * also fetches the object tagged Player, then sets input, preferences or positions and advances
 * frames with Engine. Step and LitStars read their results from that fetched player. A test that
 * changes scenes without Load must fetch the player again, as the restart test does after the next
 * level. The assertions treat each frame as 0.02 s, so 50 frames make a second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level scene as the example builds it, played frame by frame.
public class LevelTests : SceneTest {
    /// <summary>
    /// Controller of the object tagged Player in the scene last loaded through Load, or null when
    /// that scene has no such object.
    /// </summary>
    ControllerMgr player;

    /// <summary>
    /// Loads scene index (level 1 by default) and runs one frame, so the first frame's work, such
    /// as the canvas swap checked below, has run before the player is fetched.
    /// </summary>
    void Load(int index = 1) {
        Load(index, 1);
        player = GameObject.FindGameObjectWithTag("Player")?.GetComponent<ControllerMgr>();
    }

    /// <summary>
    /// Runs one frame and returns how far the player moved along x. With Horizontal at 1 the first
    /// test expects 1/15, and with Fire1 held and Horizontal at -1 it expects -1/7.
    /// </summary>
    float Step() {
        float before = player.transform.position.x;
        Engine.Frame();
        return player.transform.position.x - before;
    }

    /// <summary>
    /// Counts the player's three star images whose red channel is full, since an unlit star is
    /// drawn with red below 1.
    /// </summary>
    int LitStars => new[] { player.Star1, player.Star2, player.Star3 }.Count(s => s.color.r == 1);

    [Fact]
    public void Axis_Fire1_tilt_and_touch_zones_move_the_player() {
        Load();
        Input.axes["Horizontal"] = 1;
        Assert.Equal(1f / 15, Step(), 4);
        Assert.False(player.burst.active);
        Input.buttons.Add("Fire1");
        Input.axes["Horizontal"] = -1;
        Assert.Equal(-1f / 7, Step(), 4);
        Assert.True(player.burst.active);
        Input.axes.Clear();
        // Keyboard moves act at once, without a frame: right, right, left leaves one net step of
        // 0.1 on top of the two earlier steps, which the next assertion sums.
        player.MoveRightKeyboard();
        player.MoveRightKeyboard();
        player.MoveLeftKeyboard();
        Assert.Equal(1f / 15 - 1f / 7 + 0.1f, player.transform.position.x, 4);
        // Tilt alone moves 0.05 for an x acceleration of 0.25 and leaves burst off, though Fire1
        // is still in the button list.
        Input.acceleration = new Vector3(0.25f, 0, 0);
        Assert.Equal(0.05f, Step(), 4);
        Assert.False(player.burst.active);
        Input.acceleration = new Vector3(0.08f, 0, 0);
        // A touch left of the origin with a small tilt moves 0.02 and turns burst on.
        Input.touches.Add(new Touch { position = new Vector2(-5, 0) });
        Assert.Equal(0.02f, Step(), 4);
        Assert.True(player.burst.active);
    }

    [Fact]
    public void No_movement_while_teleporting_in_passed_failed_or_paused() {
        Load();
        Input.axes["Horizontal"] = 1;
        // Each blocking state is set alone and cleared before the next, so every zero step comes
        // from that one state; pause comes last because it is toggled, not cleared.
        player.GetComponent<Animator>().state = "PlayerTelerportIn";
        Assert.Equal(0, Step());
        player.GetComponent<Animator>().state = "";
        player.GamePassed = true;
        Assert.Equal(0, Step());
        player.GamePassed = false;
        player.GameFailed = true;
        Assert.Equal(0, Step());
        player.GameFailed = false;
        player.FuncTogglePauseGame();
        Assert.Equal(0, Step());
    }

    [Fact]
    public void First_frame_replaces_the_canvas_with_the_in_game_screen_and_debug_panel_by_preference() {
        Load();
        // The in-game screen is placed under the object named Canvas, it is the only active one of
        // the five canvases, and the sound button starts disabled.
        Assert.Same(GameObject.Find("Canvas"), player.CanvasInGame.transform.parent.gameObject);
        Assert.True(player.CanvasInGame.active);
        Assert.False(player.CanvasPause.active || player.CanvasPassed.active || player.CanvasFailed.active || player.CanvasDebug.active);
        Assert.False(player.BtnSound.enabled);

        // The second load has debug mode on, sound effects set to no and the Android platform, so
        // the debug panel shows, the sound button is enabled and audio is paused.
        PlayerPrefs.SetInt("DebugMode", 1);
        PlayerPrefs.SetString("soundfx", "no");
        Application.platform = RuntimePlatform.Android;
        Load();
        Assert.True(player.CanvasDebug.active);
        Assert.True(player.BtnSound.enabled);
        Assert.True(AudioListener.pause);
        // On Android, pausing leaves nothing selected, unlike the Play button that the next test
        // finds selected.
        player.FuncTogglePauseGame();
        Engine.Frame();
        Assert.Null(Selected);
    }

    [Fact]
    public void Pause_stops_time_and_selects_play_and_resume_runs_it_again() {
        Load();
        player.FuncTogglePauseGame();
        Engine.Frame();
        Assert.True(player.CanvasPause.active && !player.CanvasInGame.active);
        // Pausing sets the time scale to 0, and resuming puts it back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Play", Selected.name);
        player.FuncTogglePauseGame();
        Engine.Frame();
        Assert.True(player.CanvasInGame.active && !player.CanvasPause.active);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Reaching_the_goal_saves_the_time_gives_stars_and_shows_the_passed_screen() {
        Load();
        Input.axes["Horizontal"] = 1;
        // Ten frames at 0.02 s read as 0.20 on the time bar, and the bar has moved to x -52.8.
        Engine.Frames(10);
        Assert.Equal("0.20", GameObject.FindGameObjectWithTag("Timebar_Time").GetComponent<Text>().text);
        Assert.Equal(-52.8f, GameObject.FindGameObjectWithTag("Timebar_Bar").transform.localPosition.x, 2);
        // Timebar_Star1 is held as star3 and Timebar_Star2 as star2, which is how the assertions
        // below use them.
        Image star3 = GameObject.FindGameObjectWithTag("Timebar_Star1").GetComponent<Image>();
        Image star2 = GameObject.FindGameObjectWithTag("Timebar_Star2").GetComponent<Image>();
        // Holding right reaches the goal within 500 frames, and one more frame lets the passed
        // screen appear.
        for (int frame = 0; frame < 500 && !player.GamePassed; frame++) Engine.Frame();
        Engine.Frame();
        Assert.True(star3.color.r < 1 && star2.color.r == 1);
        // The run time of 5.68 s is written as the first line of Data.cjr with four decimals and
        // is shown as both the final and the best time.
        Assert.Equal("5.6800", File.ReadLines(folder + "/Data.cjr").First());
        Assert.True(player.CanvasPassed.active);
        Assert.Equal(5.68f, float.Parse(player.FinalTime.text), 3);
        Assert.Equal(player.FinalTime.text, player.BestTime.text);
        // Two stars, matching the lit Timebar_Star2 and the dark Timebar_Star1 above.
        Assert.Equal(2, LitStars);
        Assert.Equal("NextLevel", Selected.name);
        Assert.True(player.SoundDie.isPlaying && GameObject.Find("Goal").GetComponent<AudioSource>().isPlaying);
        // Once the level is passed, the player keeps moving right with no input.
        Input.axes.Clear();
        float x = player.transform.position.x;
        Engine.Frame();
        Assert.True(player.transform.position.x > x);
    }

    /// <summary>
    /// Each row raises all three thresholds by one, and each raise costs one lit star, from 3 down
    /// to 0.
    /// </summary>
    [Theory]
    [InlineData(10, 9, 8, 3)]
    [InlineData(11, 10, 9, 2)]
    [InlineData(12, 11, 10, 1)]
    [InlineData(13, 12, 11, 0)]
    public void Stars_count_the_time_left_against_each_threshold(float star3, float star2, float star1, int stars) {
        Load();
        NextLevel goal = GameObject.Find("Goal").GetComponent<NextLevel>();
        (goal.Star3, goal.Star2, goal.Star1) = (star3, star2, star1);
        // Placing the player at x 19.5 reaches the goal in the first frame after load.
        player.transform.position = new Vector3(19.5f, 0, 0);
        Engine.Frame();
        Assert.True(player.GamePassed);
        Assert.Equal(stars, LitStars);
    }

    [Fact]
    public void A_worse_time_is_not_saved() {
        // Level 1 is saved at 1 s, followed by 90 padding lines. After 60 frames (1.2 s) the run
        // is slower, so neither the file nor the best time changes.
        File.WriteAllLines(folder + "/Data.cjr", Enumerable.Repeat("999.999", 90).Prepend("1"));
        Load();
        Engine.Frames(60);
        player.transform.position = new Vector3(19.5f, 0, 0);
        Engine.Frames(2);
        Assert.True(player.CanvasPassed.active);
        Assert.Equal("1", File.ReadLines(folder + "/Data.cjr").First());
        Assert.Equal("1", player.BestTime.text);
    }

    [Fact]
    public void A_hazard_fails_the_level_and_self_destroy_removes_the_player() {
        Load();
        // x -3.5 lies on a hazard: one frame fails the level, disables the collider, sets the
        // morre trigger, plays the death sound and selects Restart.
        player.transform.position = new Vector3(-3.5f, 0, 0);
        Engine.Frame();
        Assert.True(player.GameFailed && player.CanvasFailed.active);
        Assert.False(player.GetComponent<Collider>().enabled);
        Assert.Contains("morre", player.GetComponent<Animator>().triggers);
        Assert.True(player.SoundDie.isPlaying);
        Assert.Equal("Restart", Selected.name);
        // self_destroy removes the player within a frame, so no object tagged Player remains.
        player.self_destroy();
        Engine.Frame();
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void A_hazard_spares_a_passed_player_and_an_acid_pool_or_a_stag_removes_it() {
        Load();
        // With GamePassed set, the same hazard does not fail the level.
        player.GamePassed = true;
        player.transform.position = new Vector3(-3.5f, 0, 0);
        Engine.Frame();
        Assert.False(player.GameFailed);
        GameObject spikes = GameObject.Find("Spikes");
        // Moving Spikes to (-8, -5) removes it within a frame and starts AcidPool's sound.
        spikes.transform.position = new Vector3(-8, -5, 0);
        Engine.Frame();
        Assert.True(spikes == null);
        Assert.True(GameObject.Find("AcidPool").GetComponent<AudioSource>().isPlaying);
        // After 25 more frames a drop exists, and moving it to (-12, -5) removes it too.
        Engine.Frames(25);
        GameObject drop = GameObject.FindGameObjectWithTag("Drop");
        drop.transform.position = new Vector3(-12, -5, 0);
        Engine.Frame();
        Assert.True(drop == null);
    }

    [Fact]
    public void Restart_next_and_exit_load_this_the_next_and_the_menu_scene_with_time_running() {
        // Level 2 is paused before the restart, so the time scale of 1 checked after it shows the
        // restart set time running again.
        Load(2);
        player.FuncTogglePauseGame();
        Engine.Frame();
        player.FuncRestartLevel();
        // Reloads the current index through Load so that player refers to the new scene's
        // controller.
        Load(Application.loadedLevel);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        // Next level goes from scene 2 to 3 after one frame, and the player is then fetched by
        // hand because Load is not used.
        player.FuncNextLevel();
        Engine.Frame();
        Assert.Equal(3, Application.loadedLevel);
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<ControllerMgr>();
        // Exiting from a paused level lands on scene 0 with the time scale back at 1.
        player.FuncTogglePauseGame();
        Engine.Frame();
        player.FuncExitToMainMenu();
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void The_sound_choice_flips_and_the_next_scene_starts_from_it() {
        Load();
        // The first toggle enables the sound button and pauses audio, the reload keeps both, and a
        // second toggle stores yes and undoes both.
        player.FuncToggleSound();
        Assert.True(player.BtnSound.enabled && AudioListener.pause);
        Load();
        Assert.True(player.BtnSound.enabled);
        player.FuncToggleSound();
        Assert.Equal("yes", PlayerPrefs.GetString("soundfx"));
        Assert.False(player.BtnSound.enabled || AudioListener.pause);
    }

    [Fact]
    public void Sensitivity_shows_the_slider_value_and_divides_the_Fire1_move() {
        Load();
        // A slider value of 4.6 is shown as 4.6 and turns the Fire1 step with Horizontal at 1 into
        // 0.25, against 1/7 in the first test where the slider was left alone.
        player.SliderSens.value = 4.6f;
        player.setNewSens();
        Assert.Equal("4.6", player.SliderSensText.text);
        Input.axes["Horizontal"] = 1;
        Input.buttons.Add("Fire1");
        Assert.Equal(0.25f, Step(), 4);
    }

    [Fact]
    public void Camera_follows_x_eases_to_its_framing_and_stays_put_left_of_zero_or_paused() {
        Load();
        Transform camera = Camera.main.transform;
        // After 100 frames the camera's x matches the player's 3 and its y has eased to 1.5; with
        // camera_zoom_out set, 150 more frames ease y to 3.4 and z to -20.
        player.transform.position = new Vector3(3, 0, 0);
        Engine.Frames(100);
        Assert.Equal(3, camera.position.x);
        Assert.Equal(1.5f, camera.position.y, 3);
        camera.GetComponent<CameraFollow>().camera_zoom_out = true;
        Engine.Frames(150);
        Assert.Equal(3.4f, camera.position.y, 3);
        Assert.Equal(-20, camera.position.z, 3);
        // Left of zero the camera stays at 3, and the paused frame after the move to 5 keeps it
        // there as well.
        player.transform.position = new Vector3(-1, 0, 0);
        Engine.Frame();
        player.transform.position = new Vector3(5, 0, 0);
        player.FuncTogglePauseGame();
        Engine.Frame();
        Assert.Equal(3, camera.position.x);
    }

    [Fact]
    public void Clouds_wrap_lava_rises_and_drops_back_acid_drips_and_a_touched_bat_flies_off() {
        Load();
        Transform cloud = GameObject.Find("Cloud").transform;
        // A cloud just past -30 wraps to x 65 in one frame.
        cloud.position = new Vector3(-29.999f, 6, 5);
        Transform lava = GameObject.Find("L6").transform;
        // L6 just below 0 drops back to -0.77, while L1 rises by 0.01 per frame.
        lava.localPosition = new Vector3(5, -0.005f, 0);
        float y = GameObject.Find("L1").transform.localPosition.y;
        Engine.Frame();
        Assert.Equal(65, cloud.position.x);
        Assert.Equal(-0.77f, lava.localPosition.y);
        Assert.Equal(y + 0.01f, GameObject.Find("L1").transform.localPosition.y, 4);

        // 25 frames after load the first drop hangs at (3, 4.5, 0), and 51 frames later a second
        // one exists.
        Engine.Frames(24);
        Assert.Single(GameObject.FindGameObjectsWithTag("Drop"));
        Assert.Equal(new Vector3(3, 4.5f, 0), GameObject.FindGameObjectWithTag("Drop").transform.position);
        Engine.Frames(51);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Drop").Length);

        BatMrg bat = GameObject.Find("Bat").GetComponent<BatMrg>();
        // With the player at x 5.5 the bat flies off: it plays its sound, sets the fly trigger,
        // keeps y within -0.2 to 0, picks a speed of 2, 3 or 4, and then moves speed × 0.02 per
        // frame.
        player.transform.position = new Vector3(5.5f, 0, 0);
        Engine.Frame();
        Assert.True(bat.flying && bat.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("fly", bat.AnimBat.triggers);
        Assert.InRange(bat.transform.position.y, -0.2f, 0);
        Assert.Contains(bat.speed, new[] { 2f, 3f, 4f });
        float x = bat.transform.position.x;
        Engine.Frame();
        Assert.Equal(x + bat.speed * 0.02f, bat.transform.position.x, 4);
    }

    [Fact]
    public void Acid_without_start_or_interval_drips_at_once_then_every_2_to_6_seconds() {
        Load();
        AcidMgr acid = GameObject.Find("Acid").GetComponent<AcidMgr>();
        // The scene's Acid is disabled, so only the clone with StarTime and Interval at 0 drips.
        acid.enabled = false;
        AcidMgr random = UnityEngine.Object.Instantiate(acid.gameObject).GetComponent<AcidMgr>();
        (random.enabled, random.StarTime, random.Interval) = (true, 0, 0);
        Engine.Frame();
        Assert.Single(GameObject.FindGameObjectsWithTag("Drop"));
        int frames = 1;
        // Counts frames until a second drop appears; at 0.02 s per frame the rounded seconds must
        // fall between 2 and 6.
        for (; frames < 400 && GameObject.FindGameObjectsWithTag("Drop").Length == 1; frames++) Engine.Frame();
        Assert.InRange(Math.Round(frames * 0.02), 2, 6);
    }

    [Fact]
    public void Frame_counter_shows_the_mean_rate() {
        PlayerPrefs.SetInt("DebugMode", 1);
        Load();
        // After 30 frames at 50 per second, the debug FPS text reads 50.00.
        Engine.Frames(30);
        Assert.Equal("FPS: 50.00", GameObject.Find("/Canvas/Debug/FPS").GetComponent<Text>().text);
    }
}
