// Stand-in for the Unity engine.
namespace UnityEngine.EventSystems;

public interface IBeginDragHandler {
    void OnBeginDrag(PointerEventData eventData);
}
