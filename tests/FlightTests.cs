/*
 * Checks the player plane's flight through typed key commands. Each case starts a fresh seeded
 * game with Game.Begin, moves time on with Program.Type, then reads the plane, the camera or the
 * audio sources. Speed, turning, the turn back past the edge, the engine loop volumes and the
 * crash sequence are each judged from plain numbers after a set span of play.
 */
using UnityEngine;
using Xunit;

public class FlightTests
{
    /// <summary>
    /// Gives the distance flown along z from the start. The status text in StateTests shows the
    /// plane starting at z -50, so adding 50 turns a z of -38 into 12.
    /// </summary>
    static float Covered(string keys)
    {
        Game.Begin();
        Program.Type(keys);
        return Scenes.Airplane.transform.position.z + 50;
    }

    [Fact]
    public void KeysSpeedUpSlowDownAndTurnThePlane()
    {
        // This is the baseline with no key held. Holding w must beat it and holding s must fall
        // short, each measured in a fresh game started by Covered.
        float normal = Covered("wait 2");
        Assert.True(Covered("w 2") > normal);
        Assert.True(Covered("s 2") < normal);

        // Carries on with the game left by the last Covered call. After three seconds of d, a
        // forward x above 0.3 means the nose has swung toward +x.
        Program.Type("wait 8");
        Program.Type("d 3");
        Assert.True(Scenes.Airplane.transform.forward.x > 0.3f);
    }

    [Fact]
    public void PastTheEdgeThePlaneTurnsBackAndTheCameraStops()
    {
        Game.Begin();
        // x 50 lies past the square's edge at 45 used in PlayfieldTests. After ten seconds the
        // nose must face back toward -x. The camera's x must stay held at 32 while its z still
        // follows the plane.
        Scenes.Airplane.transform.position = new Vector3(50, 0, 0);
        Program.Type("wait 10");

        Assert.True(Scenes.Airplane.transform.forward.x < -0.5f);
        Assert.Equal(32, Scenes.MainCamera.position.x);
        Assert.Equal(Scenes.Airplane.transform.position.z, Scenes.MainCamera.position.z);
    }

    [Fact]
    public void AtMaxSpeedTheFastLoopPlaysAndACrashFadesEveryLoopAndSinks()
    {
        Game.Begin();
        Airplane airplane = Scenes.Airplane;
        // Two seconds of w bring the plane to top speed, where only the fast loop is heard.
        Program.Type("w 2");
        Assert.Equal(1, airplane.FastPlaneLoop.volume);
        Assert.Equal(0, airplane.PlaneLoop.volume);

        // After the crash every engine loop must be silent within a second. Within five more
        // seconds the plane must sink below -4.5 and then stay put, with the crash-down sound
        // playing.
        Scenes.Player.TriggerCrash();
        Assert.True(airplane.CrashSound.isPlaying);
        Program.Type("wait 1");
        Assert.All(new[] { airplane.PlaneLoop, airplane.FastPlaneLoop, airplane.SlowPlaneLoop, airplane.RollLoop }, loop => Assert.Equal(0, loop.volume));

        Program.Type("wait 5");
        Vector3 resting = airplane.transform.position;
        Assert.True(resting.y < -4.5f);
        Assert.True(airplane.CrashDownSound.isPlaying);
        Program.Type("wait 1");
        Assert.Equal(resting, airplane.transform.position);
    }

    [Fact]
    public void AtSlowSpeedTheSlowLoopIsLoudest()
    {
        Game.Begin();
        // At slow speed the slow loop is at full volume and the normal loop at half, with its
        // pitch lowered to 0.9.
        Program.Type("s 2");

        Assert.Equal(1, Scenes.Airplane.SlowPlaneLoop.volume);
        Assert.Equal(0.5f, Scenes.Airplane.PlaneLoop.volume);
        Assert.Equal(0.9f, Scenes.Airplane.PlaneLoop.pitch);
    }
}
