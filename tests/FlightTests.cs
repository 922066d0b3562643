using UnityEngine;
using Xunit;

public class FlightTests
{
    [Fact]
    public void AtSlowSpeedTheSlowLoopIsLoudest()
    {
        Program.Start();
        Program.Type("space");
        Program.Type("s 2");

        Assert.Equal(1, Scenes.Airplane.SlowPlaneLoop.volume);
        Assert.Equal(0.5f, Scenes.Airplane.PlaneLoop.volume);
        Assert.Equal(0.9f, Scenes.Airplane.PlaneLoop.pitch);
    }
}
