// Stand-in for the Unity engine: the base of scripts, whose messages the engine calls by name.
using System;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Behaviour {
    internal bool awoken, started;

    internal void Call(string message) {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
    }
}
