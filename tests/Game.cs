using UnityEngine;

/// <summary>Starts a game through the scenes of example/, seeded so enemies and the raft spawn alike each run.</summary>
static class Game
{
    public static void Begin()
    {
        Random.InitState(1);
        Program.Start();
        Program.Type("space");
    }

    /// <summary>Puts the player's plane at x, z and plays one frame.</summary>
    public static void FlyTo(float x, float z)
    {
        Scenes.Airplane.transform.position = new Vector3(x, 0, z);
        Time.Frame(1f / Program.FramesPerSecond);
    }
}
