using UnityEngine;

public static class Math2d
{
    /// <summary>
    /// True when the segments a1-a2 and b1-b2 cross, with the crossing point; parallel segments
    /// never cross.
    /// </summary>
    public static bool LineSegmentsIntersection(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, out Vector2 intersection)
    {
        intersection = Vector2.zero;
        Vector2 a = a2 - a1, b = b2 - b1, start = b1 - a1;
        float denominator = a.x * b.y - a.y * b.x;
        if (denominator == 0)
        {
            return false;
        }
        float alongA = (start.x * b.y - start.y * b.x) / denominator;
        float alongB = (start.x * a.y - start.y * a.x) / denominator;
        if (alongA < 0 || alongA > 1 || alongB < 0 || alongB > 1)
        {
            return false;
        }
        intersection = a1 + a * alongA;
        return true;
    }
}
