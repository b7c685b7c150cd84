// Stand-in for the Unity engine.
namespace UnityEngine.UI;

public class Text : Behaviour {
    public string text;
}
