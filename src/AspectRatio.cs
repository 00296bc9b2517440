using UnityEngine;

public static class AspectRatio
{
    /// <summary>
    /// The screen ratio in lowest terms: 1080 by 1920 gives (9, 16).
    /// </summary>
    public static Vector2 GetAspectRatio(int width, int height)
    {
        int divisor = width, rest = height;
        while (rest != 0)
        {
            int next = divisor % rest;
            divisor = rest;
            rest = next;
        }
        return new Vector2(width / divisor, height / divisor);
    }
}
