// Stand-in for the Unity engine.
namespace UnityEngine;

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() {
        if (!gameObject.activeInHierarchy)
            return default;
        T found = GetComponent<T>();
        foreach (var child in transform.children)
            if (found == null)
                found = child.GetComponentInChildren<T>();
        return found;
    }

    /// <summary>
    /// Unlike Unity's GetComponentInParent, which by default skips inactive objects, this one does
    /// not check activity.
    /// </summary>
    public T GetComponentInParent<T>() {
        T found = GetComponent<T>();
        return found == null && transform.parent != null ? transform.parent.GetComponentInParent<T>() : found;
    }
}
