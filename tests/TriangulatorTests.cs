/*
 * Checks Triangulator's ear clipping on a convex square and a concave arrow in both windings,
 * comparing triangle counts and total areas. It also checks that a two-point outline yields no
 * triangles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TriangulatorTests
{
    /// <summary>
    /// Uses the shoelace formula: half the absolute sum of cross products of neighbouring vertices,
    /// with the last wrapping to the first. The 4 by 4 square gives 32 / 2 = 16.
    /// </summary>
    static float Area(Vector2[] polygon) =>
        Mathf.Abs(Enumerable.Range(0, polygon.Length).Sum(i =>
            polygon[i].x * polygon[(i + 1) % polygon.Length].y - polygon[(i + 1) % polygon.Length].x * polygon[i].y) / 2);

    [Fact]
    public void EarClippingCoversSimplePolygonsOfEitherWinding()
    {
        var square = new[] { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 4), new Vector2(0, 4) };
        var arrow = new[] { new Vector2(0, 0), new Vector2(6, 0), new Vector2(6, 6), new Vector2(3, 2), new Vector2(0, 6) };
        foreach (Vector2[] polygon in new[] { square, square.Reverse().ToArray(), arrow, arrow.Reverse().ToArray() })
        {
            int[] indices = new Triangulator(polygon).Triangulate();

            // A simple polygon of n vertices splits into n - 2 triangles, so the 5-point arrow
            // gives 9 indices.
            Assert.Equal(3 * (polygon.Length - 2), indices.Length);
            float covered = Enumerable.Range(0, indices.Length / 3).Sum(t =>
                Area(new[] { polygon[indices[3 * t]], polygon[indices[3 * t + 1]], polygon[indices[3 * t + 2]] }));
            // Summed triangle areas must match the polygon's area to three decimals. The arrow's
            // area is 36 minus its 12-unit notch, which is 24.
            Assert.Equal(Area(polygon), covered, 3);
        }

        Assert.Empty(new Triangulator(new[] { new Vector2(0, 0), new Vector2(1, 0) }).Triangulate());
    }
}
