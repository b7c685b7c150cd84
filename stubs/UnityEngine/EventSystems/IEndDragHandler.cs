// Stand-in for the Unity engine.
namespace UnityEngine.EventSystems;

public interface IEndDragHandler {
    void OnEndDrag(PointerEventData eventData);
}
