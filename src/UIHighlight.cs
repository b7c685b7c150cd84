/*
 * Draws a screen-space box and title around whatever PlayerInteract highlights. Each late update
 * it projects the eight corners of the collider's world bounds through the player camera and takes
 * the 2D minimum and maximum of those points. It then centres and sizes the sprite's rect on that
 * box. With nothing highlighted, it sets the group's alpha to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHighlight : MonoBehaviour {
    public Image sprite;
    public Text label;
    public CanvasGroup group;

    void LateUpdate() {
        if (PlayerInteract.highlight != null) {
            group.alpha = 1;
            RectTransform rt = sprite.transform as RectTransform;
            Vector3 max = PlayerInteract.highlight.bounds.max;
            Vector3 min = PlayerInteract.highlight.bounds.min;
            // WorldToScreenPoint gives pixel coordinates; converting to Vector2 drops the depth.
            Vector2 maxXmaxYmaxZ = PlayerInteract.cam.WorldToScreenPoint(new Vector3(max.x, max.y, max.z));
            Vector2 minXmaxYmaxZ = PlayerInteract.cam.WorldToScreenPoint(new Vector3(min.x, max.y, max.z));
            Vector2 maxXminYmaxZ = PlayerInteract.cam.WorldToScreenPoint(new Vector3(max.x, min.y, max.z));
            Vector2 minXminYmaxZ = PlayerInteract.cam.WorldToScreenPoint(new Vector3(min.x, min.y, max.z));

            Vector2 maxXmaxYminZ = PlayerInteract.cam.WorldToScreenPoint(new Vector3(max.x, max.y, min.z));
            Vector2 minXmaxYminZ = PlayerInteract.cam.WorldToScreenPoint(new Vector3(min.x, max.y, min.z));
            Vector2 maxXminYminZ = PlayerInteract.cam.WorldToScreenPoint(new Vector3(max.x, min.y, min.z));
            Vector2 minXminYminZ = PlayerInteract.cam.WorldToScreenPoint(new Vector3(min.x, min.y, min.z));

            AABB(out Vector2 boundsMin, out Vector2 boundsMax, maxXmaxYmaxZ, minXmaxYmaxZ, maxXminYmaxZ, minXminYmaxZ, maxXmaxYminZ, minXmaxYminZ, maxXminYminZ, minXminYminZ);

            // Centre of the box; sizeDelta then stretches the rect to its width and height.
            rt.position = (boundsMin + boundsMax) / 2;
            rt.sizeDelta = boundsMax - boundsMin;
            label.text = PlayerInteract.currentInteractable.Title;
        } else {
            group.alpha = 0;
        }
    }
    /// <summary>
    /// Grows a rectangle from the first point to hold every point: (10,5), (3,8), (7,2) give min
    /// (3,2) and max (10,8). Needs at least one point.
    /// </summary>
    void AABB(out Vector2 aabbMin, out Vector2 aabbMax, params Vector2[] points)
    {
         aabbMin = points[0];
         aabbMax = points[0];
 
         for (int i = 1; i < points.Length; ++i)
         {
             if (points[i].x < aabbMin.x) aabbMin.x = points[i].x;
             if (points[i].y < aabbMin.y) aabbMin.y = points[i].y;
 
             if (points[i].x > aabbMax.x) aabbMax.x = points[i].x;
             if (points[i].y > aabbMax.y) aabbMax.y = points[i].y;
         }
    }
}
