/*
 * Checks the world around the player over longer play: the enemy count and placement, the crash of
 * an enemy kept outside, and the life raft bobbing in place.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void EnemiesWanderInsideAndCrashAfterStayingOutside()
    {
        Game.Begin();
        Program.Type("wait 20");
        Enemy[] enemies = Scenes.Spawner.Enemies;
        // Twenty seconds of play bring the enemy count to 20, all of them inside the playfield.
        Assert.Equal(20, enemies.Length);
        Assert.All(enemies, enemy => Assert.True(Scenes.Playfield.IsPointInside(enemy.CurrentFramePos)));

        enemies[0].GetComponentInChildren<Airplane>().transform.position = new Vector3(60, 0, 0);
        // Held at x 60, well outside, the enemy has not crashed after 0.4 seconds but has after
        // 0.6. The status then counts the crash.
        Program.Type("wait 0.4");
        Assert.False(enemies[0].Crashed);
        Program.Type("wait 0.2");
        Assert.True(enemies[0].Crashed);
        Assert.Contains("crashed 1/20", Program.Type("wait 5"));
    }

    [Fact]
    public void TheRaftBobsWhereItSpawned()
    {
        Game.Begin();
        Vector3 spawned = Scenes.LifeRaft.transform.position;
        // The bobbing child moves and tilts locally, while the raft's own position stays where it
        // spawned.
        Transform raft = Scenes.LifeRaft.GetComponentInChildren<RaftMovement>().transform;
        Program.Type("wait 0.5");
        Vector3 position = raft.localPosition;
        Vector3 tilt = raft.localEulerAngles;
        Program.Type("wait 0.5");

        Assert.NotEqual(position, raft.localPosition);
        Assert.NotEqual(tilt, raft.localEulerAngles);
        Assert.Equal(spawned, Scenes.LifeRaft.transform.position);
    }
}
