// Stand-in for the Unity engine.
namespace UnityEngine.EventSystems;

public interface IDragHandler {
    void OnDrag(PointerEventData eventData);
}
