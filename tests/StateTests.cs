/*
 * Walks the game through its screens by typed commands. It checks the screen named in each
 * returned status, the menu music and camera, and whether the MainGame scene is loaded. The cases
 * cover starting and leaving a game, losing when an enemy crosses the trail, winning by cutting
 * the raft off, and the link button. Console output is caught in a StringWriter wherever a case
 * checks what was printed.
 */
using System;
using System.IO;
using UnityEngine;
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
        // Escape on the start screen leaves the game there, and the greeting printed at start
        // appears in the console log.
        Assert.Equal("screen: StartScreen", Program.Type("escape"));
        Assert.Contains("Team Schwein!", log.ToString());
        Assert.True(Scenes.Music.isPlaying);
        Assert.True(Scenes.MenuCamera.activeSelf);

        // Space loads MainGame, stops the menu music and hides the menu camera. Escape reverses
        // all three.
        Assert.StartsWith("screen: IngameUI | plane x 0.0 z -50.0", Program.Type("space"));
        Assert.True(SceneManager.GetSceneByName("MainGame").IsValid());
        Assert.False(Scenes.Music.isPlaying);
        Assert.False(Scenes.MenuCamera.activeSelf);

        Assert.Equal("screen: StartScreen", Program.Type("escape"));
        Assert.False(SceneManager.GetSceneByName("MainGame").IsValid());
        Assert.True(Scenes.Music.isPlaying);
        Assert.True(Scenes.MenuCamera.activeSelf);
    }

    [Fact]
    public void AnEnemyCrossingTheTrailLosesTheGame()
    {
        Game.Begin();
        // Nine seconds of play give the spawner a first enemy to move by hand.
        Program.Type("wait 9");
        Transform enemy = Scenes.Spawner.Enemies[0].GetComponentInChildren<Airplane>().transform;
        // The enemy is placed beside the trail, which runs up x 0 from the border, and the game
        // must go on there. It is then moved to x 3, so its step between frames crosses the trail
        // and ends the game.
        enemy.position = new Vector3(-3, 0, -43);
        Program.Type("wait 0.1");
        Assert.StartsWith("screen: IngameUI", Program.Status());
        enemy.position = new Vector3(3, 0, -43);

        Assert.StartsWith("screen: GameoverScreen", Program.Type("wait 0.1"));
        Assert.True(Scenes.Airplane.CrashSound.isPlaying);
        Assert.Equal("screen: StartScreen", Program.Type("space"));
    }

    [Fact]
    public void CuttingTheRaftOffWinsTheGame()
    {
        Game.Begin();
        // The path enters from the left edge at z 0, turns at the centre and leaves through the
        // top edge, cutting off the quarter with x below 0 and z above 0. The seeded raft's
        // negative x is checked first.
        Assert.True(Scenes.LifeRaft.transform.position.x < 0);
        for (int x = -47; x <= 0; x++)
            Game.FlyTo(x, 0);
        for (int z = 1; z <= 47; z++)
            Game.FlyTo(0, z);

        Assert.StartsWith("screen: WinningScreen", Program.Status());
        Assert.Equal("screen: StartScreen", Program.Type("space"));
    }

    [Fact]
    public void TheLinkButtonOpensItsAddress()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Program.Start();
        // The link command prints the address it opens to the console.
        Program.Type("link");

        Assert.Contains("https://example.org", log.ToString());
    }
}
