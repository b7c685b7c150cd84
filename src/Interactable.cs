using UnityEngine;

public abstract class Interactable : MonoBehaviour {
    /// <summary>
    /// The label that UIHighlight shows while the player looks at this object.
    /// </summary>
    public virtual string Title => name;

    public abstract void Interact(bool state);
}
