// Stand-in for the Unity engine.
namespace UnityEngine.UI;

public class Image : Behaviour {
    public Sprite sprite;
    public Color color = Color.white;
}
