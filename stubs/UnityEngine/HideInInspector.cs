// Stand-in for the Unity engine.
using System;

namespace UnityEngine;

public class HideInInspector : Attribute {
}
