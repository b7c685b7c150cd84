// Stand-in for the Unity engine.
namespace UnityEngine;

public class CanvasGroup : Behaviour {
    public float alpha = 1;
}
