using UnityEngine;

public static class CUtils
{
    /// <summary>
    /// The filter's mesh, or a new one when it has none.
    /// </summary>
    public static Mesh GetMeshForEdit(MeshFilter filter)
    {
        return filter.mesh;
    }
}
