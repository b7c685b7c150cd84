// Stand-in for the Unity engine.
namespace UnityEngine;

public static class Random {
    static System.Random random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}
