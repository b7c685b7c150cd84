// Stand-in for the Unity engine.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GameObject : Object {
    internal List<Component> components = new List<Component>();
    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name = "", params Type[] components) {
        this.name = name;
        Engine.objects.Add(this);
        transform = (Transform)AddComponent(Array.IndexOf(components, typeof(RectTransform)) < 0 ? typeof(Transform) : typeof(RectTransform));
        foreach (var type in components)
            if (type != typeof(RectTransform))
                AddComponent(type);
    }

    /// <summary>
    /// Unity runs Awake at once when an active object gets a script, and it adds the types that
    /// RequireComponent names. This stub does neither, and Awake waits for Wake.
    /// </summary>
    public Component AddComponent(Type type) {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public T GetComponent<T>() {
        foreach (var component in components)
            if (component is T found)
                return found;
        return default;
    }

    /// <summary>
    /// Unlike Unity, this sends no OnDisable or OnEnable; activating only runs any pending Awake
    /// through Wake.
    /// </summary>
    public void SetActive(bool value) {
        activeSelf = value;
        Wake();
    }

    // Runs the Awake that is still due on this object and its children, when active in the hierarchy.
    internal void Wake() {
        if (!activeInHierarchy)
            return;
        foreach (var component in components.ToArray())
            if (component is MonoBehaviour behaviour && !behaviour.awoken && !behaviour.destroyed) {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
        foreach (var child in transform.children.ToArray())
            child.gameObject.Wake();
    }

    internal GameObject Copy(Transform parent, Dictionary<Object, Object> map) {
        var copy = (GameObject)Clone();
        map[this] = copy;
        copy.components = new List<Component>();
        foreach (var component in components) {
            var clone = (Component)component.Clone();
            map[component] = clone;
            copy.components.Add(clone);
            if (clone is MonoBehaviour behaviour)
                behaviour.awoken = behaviour.started = false;
        }
        var transformCopy = (Transform)map[transform];
        transformCopy.parent = parent;
        transformCopy.children = new List<Transform>();
        parent?.children.Add(transformCopy);
        Engine.objects.Add(copy);
        foreach (var child in transform.children)
            child.gameObject.Copy(transformCopy, map);
        return copy;
    }

    internal void Kill() {
        destroyed = true;
        Engine.objects.Remove(this);
        foreach (var component in components)
            component.destroyed = true;
        foreach (var child in transform.children)
            child.gameObject.Kill();
    }
}
