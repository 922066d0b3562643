/*
 * Checks the trail line the plane lays inside the area: where it starts, how its point count
 * changes while turning, and how leaving the area cuts the playfield and clears the trail. Each
 * case begins a fresh seeded game and steers with typed keys or places the plane with Game.FlyTo.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrailTests
{
    [Fact]
    public void TheTrailStartsOnTheBorderGrowsAndDropsALoop()
    {
        Game.Begin();
        Program.Type("wait 8");
        // The first trail point sits on the bottom border at z -45, not at the plane's start at
        // -50.
        Assert.Equal(-45, Scenes.Trail.GetPosition(0).z);

        var counts = new List<int> { Scenes.Trail.positionCount };
        for (int second = 0; second < 20; second++)
        {
            Program.Type("d 1");
            counts.Add(Scenes.Trail.positionCount);
        }
        Assert.True(counts[1] > counts[0]);
        // Over twenty seconds of turning right, the count must grow at first and then shrink at
        // some later second.
        Assert.Contains(Enumerable.Range(1, 20), second => counts[second] < counts[second - 1]);
    }

    [Fact]
    public void LeavingTheAreaCutsOffTheCornerBehindTheTrail()
    {
        Game.Begin();
        Program.Type("w 6");
        Program.Type("d 2");
        Program.Type("w 30");

        // Once the plane has flown out again, the trail is empty. The corner (45,-45) behind it is
        // gone from the outline, while (45,45) and the centre remain.
        Assert.Equal(0, Scenes.Trail.positionCount);
        Assert.DoesNotContain(new Vector2(45, -45), Scenes.Playfield.Collider.points);
        Assert.Contains(new Vector2(45, 45), Scenes.Playfield.Collider.points);
        Assert.False(Scenes.Playfield.IsPointInside(new Vector3(44, 0, -44)));
        Assert.True(Scenes.Playfield.IsPointInside(Vector3.zero));
    }

    [Fact]
    public void CrossingTheFirstSegmentKeepsTheStartOnTheBorder()
    {
        Game.Begin();
        // Crossing in at z -45 starts the trail at the border point (0,-45). The path then swings
        // back across its own first segment at z -44.8, and the start still holds with three
        // points.
        Game.FlyTo(0, -46);
        Game.FlyTo(0, -44.9f);
        Game.FlyTo(0, -40);
        Game.FlyTo(5, -40);
        Game.FlyTo(5, -44.8f);
        Game.FlyTo(-5, -44.8f);

        Assert.Equal(new Vector3(0, 0, -45), Scenes.Trail.GetPosition(0));
        Assert.Equal(3, Scenes.Trail.positionCount);
    }
}
