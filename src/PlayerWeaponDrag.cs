/*
 * While the cursor is hidden, eases this object's local position toward its start offset against
 * mouse motion, each axis capped at inertiaClamp, so it trails camera turns.
 */
using UnityEngine;

public class PlayerWeaponDrag : MonoBehaviour
{
    public float intensity = 0.02f;
    public float smoothing = 5;
    public float inertiaClamp = 0.05f;

    Vector3 restPos;
    private void Start() {
        restPos = transform.localPosition;
    }
    void Update()
    {
        if (Cursor.visible == false) {
            float x = Mathf.Clamp(-Input.GetAxis("Mouse X") * intensity, -inertiaClamp, inertiaClamp);
            float y = Mathf.Clamp(-Input.GetAxis("Mouse Y") * intensity, -inertiaClamp, inertiaClamp);
            Vector3 inertia = new Vector3(x,y,0);
            transform.localPosition = Vector3.Lerp(transform.localPosition, restPos + inertia, Time.deltaTime * smoothing);
        }
    }
}
