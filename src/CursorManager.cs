/*
 * Tracks a set of objects that want the mouse cursor free: while any is registered the cursor is
 * shown and unlocked, otherwise hidden and locked. Being a set, a repeated add counts once.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CursorManager
{
    private static HashSet<object> users = new HashSet<object>();

    public static void AddUser(object user) {
        users.Add(user);
        UpdateCursorState();
    }

    public static void RemoveUser(object user) {
        users.Remove(user);
        UpdateCursorState();
    }

    private static void UpdateCursorState() {
        if (users.Count == 0) {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        } else {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
