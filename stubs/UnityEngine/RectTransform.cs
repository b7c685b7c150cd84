// Stand-in for the Unity engine: a UI transform, positioned in screen pixels.
namespace UnityEngine;

public class RectTransform : Transform {
    public Vector2 sizeDelta;

    public Vector2 anchoredPosition {
        get => localPosition;
        set => localPosition = new Vector3(value.x, value.y, localPosition.z);
    }

    public Rect rect => new Rect { size = sizeDelta };
}
