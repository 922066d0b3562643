/*
 * Checks how the playfield outline is cut by a trail path given in world x, z, starting from the
 * 90 by 90 square around the origin. Cut starts a fresh game, hands the path to AddToPlayfield and
 * reads the collider's points, so each case sees only its own cut. The cases cover a cut between
 * two edges, one on a single edge in both directions, one around a corner, and paths that must
 * leave the border unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayfieldTests
{
    /// <summary>
    /// This is the untouched border, with corners at ±45. It is listed counter-clockwise from
    /// (-45,-45) and closed by repeating the first point.
    /// </summary>
    static readonly Vector2[] Square = { new Vector2(-45, -45), new Vector2(45, -45), new Vector2(45, 45), new Vector2(-45, 45), new Vector2(-45, -45) };

    /// <summary>
    /// Each Vector3's x and z become the outline's x and y, so (45,0,0) ends up as (45,0).
    /// </summary>
    static Vector2[] Cut(params Vector3[] path)
    {
        Game.Begin();
        Scenes.Playfield.AddToPlayfield(new List<Vector3>(path));
        return Scenes.Playfield.Collider.points;
    }

    [Fact]
    public void ACutEndingOnTheEdgeBeforeItsStartIsTakenInBorderOrder()
    {
        // Running from (45,0) through the centre to (0,-45) removes the bottom-right quarter. The
        // result keeps the border's order from (-45,-45) whichever way the path runs.
        var expected = new[] { new Vector2(-45, -45), new Vector2(0, -45), new Vector2(0, 0), new Vector2(45, 0), new Vector2(45, 45), new Vector2(-45, 45), new Vector2(-45, -45) };
        Assert.Equal(expected, Cut(new Vector3(45, 0, 0), Vector3.zero, new Vector3(0, 0, -45)));
        Assert.Equal(expected, Cut(new Vector3(0, 0, -45), Vector3.zero, new Vector3(45, 0, 0)));
    }

    [Fact]
    public void ACutOnOneEdgeIsSplicedInEitherDirection()
    {
        // The notch goes in between (-10,-45) and (10,-45) on the bottom edge, in border order
        // even when the path runs right to left.
        var expected = new[] { new Vector2(-45, -45), new Vector2(-10, -45), new Vector2(0, -20), new Vector2(10, -45), new Vector2(45, -45), new Vector2(45, 45), new Vector2(-45, 45), new Vector2(-45, -45) };
        Assert.Equal(expected, Cut(new Vector3(-10, 0, -45), new Vector3(0, 0, -20), new Vector3(10, 0, -45)));
        Assert.Equal(expected, Cut(new Vector3(10, 0, -45), new Vector3(0, 0, -20), new Vector3(-10, 0, -45)));
    }

    [Fact]
    public void ACutAroundAFarCornerKeepsTheStretchBetweenItsEnds()
    {
        // Cutting off the corner at (-45,-45) leaves the outline from the cut round the three
        // other corners. This expected outline starts at the cut and has no closing repeat, unlike
        // the other cases.
        var expected = new[] { new Vector2(-45, -30), new Vector2(-35, -35), new Vector2(-30, -45), new Vector2(45, -45), new Vector2(45, 45), new Vector2(-45, 45) };
        Assert.Equal(expected, Cut(new Vector3(-30, 0, -45), new Vector3(-35, 0, -35), new Vector3(-45, 0, -30)));
    }

    [Fact]
    public void ACutOffTheBorderOrOfTwoPointsLeavesTheBorder()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        // A path whose ends lie inside the square is dropped with a logged message. A two-point
        // path is dropped too, even with both ends on the border.
        Assert.Equal(Square, Cut(new Vector3(0, 0, -20), Vector3.zero, new Vector3(20, 0, 0)));
        Assert.Contains("cut was discarded", log.ToString());

        Assert.Equal(Square, Cut(new Vector3(0, 0, -45), new Vector3(45, 0, 0)));
    }
}
