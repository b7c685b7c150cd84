// Stand-in for the Unity engine.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object {
    internal bool destroyed;

    public virtual string name { get; set; } = "";

    public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;
    public static bool operator ==(Object a, Object b) => a || b ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);

    internal Object Clone() => (Object)MemberwiseClone();

    // Clones the GameObject with its children and components beside the original, and points the
    // clone's fields that referred inside the original at the clone's own parts.
    public static T Instantiate<T>(T original) where T : Object {
        var map = new Dictionary<Object, Object>();
        var source = original as GameObject ?? (original as Component).gameObject;
        var clone = source.Copy(source.transform.parent, map);
        foreach (var copy in map.Values)
            for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetValue(copy) is Object value && map.TryGetValue(value, out var own))
                        field.SetValue(copy, own);
        clone.Wake();
        return (T)map[original];
    }

    // Takes a GameObject and its children out of the scene.
    public static void Destroy(Object obj) {
        var gameObject = (GameObject)obj;
        gameObject.transform.parent?.children.Remove(gameObject.transform);
        gameObject.Kill();
    }
}
