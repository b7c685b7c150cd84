// Stand-in for the Unity engine.
using System;

namespace UnityEngine;

public class RangeAttribute : Attribute {
    public RangeAttribute(float min, float max) { }
}
