/*
 * Base for mutually exclusive windows: current holds the open one. Open closes any other first,
 * activates this object and its parent, and registers with CursorManager before OnOpen; Close
 * reverses these before OnClose. Start hides both objects, so windows begin closed.
 */
using UnityEngine;

[DisallowMultipleComponent]
public abstract class UIWindow : MonoBehaviour {
    public static UIWindow current;

    public bool open => current == this;

    protected virtual void Start() {
        gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
    }

    public virtual void Toggle() {
        if (open) {
            Close();
        } else {
            Open();
        }
    }

    protected abstract void OnOpen();
    protected abstract void OnClose();

    public void Open() {
        if (open) return; // Already open
        if (current != null) current.Close(); // Close others before opening

        gameObject.SetActive(true);
        transform.parent.gameObject.SetActive(true);
        current = this;
        CursorManager.AddUser(this);

        OnOpen();
    }

    public void Close() {
        if (!open) return; // Already closed

        gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
        current = null;
        CursorManager.RemoveUser(this);

        OnClose();
    }
}
