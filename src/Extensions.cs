using UnityEngine;

public static class Extensions
{
    public static Vector3 WithY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, y, vector.z);
    }

    /// <summary>
    /// Drops the filter's mesh.
    /// </summary>
    public static void DestroyMesh(MeshFilter filter)
    {
        filter.mesh = null;
    }
}
