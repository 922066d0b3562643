using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayfieldTests
{
    static Vector2[] Cut(params Vector3[] path)
    {
        Program.Start();
        Program.Type("space");
        Scenes.Playfield.AddToPlayfield(new List<Vector3>(path));
        return Scenes.Playfield.Collider.points;
    }

    [Fact]
    public void ACutEndingOnTheEdgeBeforeItsStartIsTakenInBorderOrder()
    {
        var expected = new[] { new Vector2(-45, -45), new Vector2(0, -45), new Vector2(0, 0), new Vector2(45, 0), new Vector2(45, 45), new Vector2(-45, 45), new Vector2(-45, -45) };
        Assert.Equal(expected, Cut(new Vector3(45, 0, 0), Vector3.zero, new Vector3(0, 0, -45)));
        Assert.Equal(expected, Cut(new Vector3(0, 0, -45), Vector3.zero, new Vector3(45, 0, 0)));
    }
}
