// Stand-in for the Unity engine.
namespace UnityEngine;

public struct RectInt {
    public Vector2Int position, size;

    public RectInt(Vector2Int position, Vector2Int size) {
        this.position = position;
        this.size = size;
    }

    /// <summary>
    /// With a negative size these return position and position plus size unsorted; Unity's RectInt
    /// returns the smaller value as min and the larger as max.
    /// </summary>
    public int xMin => position.x;
    public int yMin => position.y;
    public int xMax => position.x + size.x;
    public int yMax => position.y + size.y;

    public bool Overlaps(RectInt other) => other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
}
