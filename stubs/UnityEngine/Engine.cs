// Stand-in for the Unity engine: the frame driver, the one class that Unity has not. One frame runs
// the pending Awakes, then Start, Update and LateUpdate, then each enabled camera's render.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine {
    internal static List<GameObject> objects = new List<GameObject>();

    public static void Frame() {
        Time.time += Time.deltaTime;
        foreach (var gameObject in objects.ToArray())
            if (gameObject.transform.parent == null)
                gameObject.Wake();
        foreach (var behaviour in Live<MonoBehaviour>())
            if (Due(behaviour) && !behaviour.started) {
                behaviour.started = true;
                behaviour.Call("Start");
            }
        foreach (var message in new[] { "Update", "LateUpdate" })
            foreach (var behaviour in Live<MonoBehaviour>())
                if (Due(behaviour) && behaviour.started)
                    behaviour.Call(message);
        foreach (var camera in Live<Camera>())
            if (Due(camera))
                foreach (var message in new[] { "OnPreRender", "OnPostRender" })
                    foreach (var behaviour in camera.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        if (Due(behaviour))
                            behaviour.Call(message);
        Input.previous = new HashSet<KeyCode>(Input.held);
    }

    // Empties the scene and the engine's static state.
    public static void Reset() {
        objects.Clear();
        Time.time = 0;
        Input.held.Clear();
        Input.previous.Clear();
        Input.axes.Clear();
        Input.mousePosition = Vector3.zero;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    internal static List<T> Live<T>() => objects.ToArray().SelectMany(gameObject => gameObject.components.ToArray()).OfType<T>().ToList();

    static bool Due(Behaviour behaviour) => behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
}
