using UnityEngine;
using Xunit;

public class TrailTests
{
    static void FlyTo(float x, float z)
    {
        Scenes.Airplane.transform.position = new Vector3(x, 0, z);
        Time.Frame(1f / Program.FramesPerSecond);
    }

    [Fact]
    public void CrossingTheFirstSegmentKeepsTheStartOnTheBorder()
    {
        Program.Start();
        Program.Type("space");
        FlyTo(0, -46);
        FlyTo(0, -44.9f);
        FlyTo(0, -40);
        FlyTo(5, -40);
        FlyTo(5, -44.8f);
        FlyTo(-5, -44.8f);

        Assert.Equal(new Vector3(0, 0, -45), Scenes.Trail.GetPosition(0));
        Assert.Equal(3, Scenes.Trail.positionCount);
    }
}
