// Stand-in for the Unity engine.
using System;

namespace UnityEngine;

public class TooltipAttribute : Attribute {
    public TooltipAttribute(string tooltip) { }
}
