using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {
    [Fact]
    public void Level_one_and_each_level_after_a_completed_one_are_playable() {
        CameraMgr camera = new GameObject("Main Camera").AddComponent<CameraMgr>();
        camera.updateNextLevel(2);
        Assert.True(camera.checkNextLevel(1));
        Assert.False(camera.checkNextLevel(2));
        Assert.True(camera.checkNextLevel(3));
        Assert.False(camera.checkNextLevel(4));
    }
}
