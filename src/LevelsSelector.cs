/*
 * Static level counter shared across scene loads, starting at zero and only ever incremented.
 */
using UnityEngine;

public static class LevelsSelector
{
    private static int level = 0;

    public static void IncrementLevel()
    {
        level++;
    }

    public static int GetLevel()
    {
        return level;
    }
}
