/*
 * Builds a single quad of the requested width and height whose four UVs all point at the centre of
 * the sprite's atlas region, so the whole quad samples one spot tinted by _Color. CreateMesh uses
 * the same anchor, color and normal steps as the other FUISpriteBase meshes, then calls the base
 * version to record the values it used. OnDestroy passes the mesh to Extensions.DestroyMesh.
 */
using UnityEngine;

/// <summary>
/// FUI Solid Sprite
/// </summary>
public class FUISolidSprite : FUISpriteBase
{
    #region public methods
    #endregion

    #region private & protected methods

    /// <summary>
    /// Create the mesh
    /// </summary>
    protected override void CreateMesh()
    {
        // Fetches _MeshFilter if it is not yet cached, since both branches below need it.
        Init();

        // Verify the atlas psrite exists
        if (_Atlas != null && _Sprite != null)
        {
            // Calculate the offset based on the anchor
            Vector3 AnchorOffset = Vector3.zero;

            // Moves the anchored point to the local origin. BOTTOM_LEFT and any unlisted value
            // leave the quad spanning 0..width and 0..height.
            switch (_Anchor)
            {
                case EAnchor.CENTER:        AnchorOffset = new Vector3(-_Width / 2f, -_Height / 2f, 0f); break;
                case EAnchor.TOP_LEFT:      AnchorOffset = new Vector3(0f, -_Height, 0f); break;
                case EAnchor.TOP:           AnchorOffset = new Vector3(-_Width / 2f, -_Height, 0f); break;
                case EAnchor.TOP_RIGHT:     AnchorOffset = new Vector3(-_Width, -_Height, 0f); break;
                case EAnchor.LEFT:          AnchorOffset = new Vector3(0f, -_Height / 2f, 0f); break;
                case EAnchor.RIGHT:         AnchorOffset = new Vector3(-_Width, -_Height / 2f, 0f); break;
                case EAnchor.BOTTOM_LEFT:   AnchorOffset = new Vector3(0f, 0f, 0f); break;
                case EAnchor.BOTTOM:        AnchorOffset = new Vector3(-_Width / 2f, 0f, 0f); break;
                case EAnchor.BOTTOM_RIGHT:  AnchorOffset = new Vector3(-_Width, 0f, 0f); break;
            }

            // Setup the vertexes
            Mesh _Mesh = CUtils.GetMeshForEdit(_MeshFilter);

            // Setup the vertices
            _Mesh.vertices = new Vector3[]
            {
                (new Vector3(0, 0, 0)) + AnchorOffset,
                (new Vector3(_Width, 0, 0)) + AnchorOffset,
                (new Vector3(0, _Height, 0)) + AnchorOffset,
                (new Vector3(_Width, _Height, 0)) + AnchorOffset,
            };

            // Add the colors
            Color[] Colors = new Color[4];

            // All four vertices share _Color. ChangeColor later rewrites this array entry by
            // entry.
            for(int i = 0; i < 4; i++)
            {
                Colors[i] = _Color;
            }

            _Mesh.colors = Colors;

            // Setup the arrays
            _Mesh.triangles = new int[]
            {
                0, 2, 1,
                2, 3, 1
            };

            _Mesh.normals = new Vector3[]
            {
                -Vector3.forward,
                -Vector3.forward,
                -Vector3.forward,
                -Vector3.forward,
            };

            // Convert the sprite offset and dimensions to a 0..1 scale
            Vector2 Offset = new Vector2(_Sprite._Offset.x / _Atlas._TextureWidth, _Sprite._Offset.y / _Atlas._TextureHeight);
            // A sprite at (64, 0) sized 32 by 32 in a 256 by 256 atlas gives Offset (0.25, 0) and
            // Dimensions (0.125, 0.125). Every UV below then lands at (0.3125, 0.0625).
            Vector2 Dimensions = new Vector2(_Sprite._Dimensions.x / _Atlas._TextureWidth, _Sprite._Dimensions.y / _Atlas._TextureHeight);

            // Set the uv coordinates around the middle point of the sprite
            _Mesh.uv = new Vector2[]
            {
                new Vector2(Dimensions.x / 2f, Dimensions.y / 2f) + Offset,
                new Vector2(Dimensions.x / 2f, Dimensions.y / 2f) + Offset,
                new Vector2(Dimensions.x / 2f, Dimensions.y / 2f) + Offset,
                new Vector2(Dimensions.x / 2f, Dimensions.y / 2f) + Offset,
            };

            // Set the mesh
            _MeshFilter.mesh = _Mesh;
        }
        else
        {
            // A missing atlas or sprite empties the mesh, and the base call still records the
            // settings.
            _MeshFilter.mesh.Clear();
        }

        base.CreateMesh();
    }

    /// <summary>
    /// On destroy
    /// </summary>
    public void OnDestroy()
    {
        // Init covers the case where CreateMesh never ran and _MeshFilter is still unset.
        Init();
        Extensions.DestroyMesh(_MeshFilter);
    }    
    #endregion
}
