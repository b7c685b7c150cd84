// Stand-in for the Unity engine.
using System;

namespace UnityEngine;

public class RequireComponent : Attribute {
    public RequireComponent(Type requiredComponent) { }
}
