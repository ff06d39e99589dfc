/*
 * Checks whether a world point is in front of a camera and strictly inside its viewport bounds.
 */
using UnityEngine;

public static class CameraUtils
{
    public static bool IsOnScreen(Camera camera, Vector3 position)
    {
        Vector3 screenPos = camera.WorldToViewportPoint(position);
        return screenPos.z > 0 && screenPos.x > 0 && screenPos.x < 1 && screenPos.y > 0 && screenPos.y < 1;
    }

}
