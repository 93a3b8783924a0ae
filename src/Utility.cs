using UnityEngine;

public static class Utility
{
    /// <summary>
    /// Box casts in the eight horizontal directions around t and returns the nearest hit; a default
    /// hit (distance 0) when none is within distance.
    /// </summary>
    public static RaycastHit findClosestWallOctalBox(Transform t, Vector3 halfExtents, int layerMask, float distance)
    {
        RaycastHit closest = new RaycastHit();
        for (int i = 0; i < 8; i++)
        {
            RaycastHit hit;
            Vector3 direction = Quaternion.Euler(0, i * 45, 0) * t.forward;
            if (Physics.BoxCast(t.position, halfExtents, direction, out hit, Quaternion.identity, distance, layerMask)
                && (closest.distance == 0 || hit.distance < closest.distance))
            {
                closest = hit;
            }
        }
        return closest;
    }
}
