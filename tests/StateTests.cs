using System;
using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: tests play it one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StateTests
{
    [Fact]
    public void SpaceStartsAGameAndEscapeLeavesIt()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Program.Start();
        Assert.Equal("screen: StartScreen", Program.Type("escape"));
        Assert.Contains("Team Schwein!", log.ToString());
        Assert.True(Scenes.Music.isPlaying);
        Assert.True(Scenes.MenuCamera.activeSelf);

        Assert.StartsWith("screen: IngameUI | plane x 0.0 z -50.0", Program.Type("space"));
        Assert.True(SceneManager.GetSceneByName("MainGame").IsValid());
        Assert.False(Scenes.Music.isPlaying);
        Assert.False(Scenes.MenuCamera.activeSelf);

        Assert.Equal("screen: StartScreen", Program.Type("escape"));
        Assert.False(SceneManager.GetSceneByName("MainGame").IsValid());
        Assert.True(Scenes.Music.isPlaying);
        Assert.True(Scenes.MenuCamera.activeSelf);
    }
}
