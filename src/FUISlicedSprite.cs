/*
 * Builds a nine-slice quad for an atlas sprite: the corners keep the sprite's border size, shrunk
 * only when the quad is too small, while the edge strips and centre stretch to the requested width
 * and height. CreateMesh reads anchor, size, color and borders from FUISpriteBase and writes a
 * sixteen-vertex grid with colors, triangles, normals and atlas UVs. It then calls the base
 * version to record the values it used.
 */
using UnityEngine;

/// <summary>
/// FUI Sliced Sprite
/// </summary>
public class FUISlicedSprite : FUISpriteBase
{
    #region public methods
    #endregion

    #region private & protected methods

    /// <summary>
    /// Create the mesh
    /// </summary>
    protected override void CreateMesh()
    {
        // Init caches _MeshFilter on first use, and both branches below need it.
        Init();
        
        // Verify the atlas psrite exists
        if (_Atlas != null && _Sprite != null)
        {
            // Calculate the offset based on the anchor
            Vector3 AnchorOffset = Vector3.zero;

            // Puts the anchored point on the local origin, so a 100 by 100 CENTER sprite gets
            // (-50, -50) and spans -50 to 50. Any unlisted value leaves zero, like BOTTOM_LEFT.
            switch (_Anchor)
            {
                case EAnchor.CENTER: 		AnchorOffset = new Vector3(-_Width / 2f, -_Height / 2f, 0f); break;
                case EAnchor.TOP_LEFT: 		AnchorOffset = new Vector3(0f, -_Height, 0f); break;
                case EAnchor.TOP: 			AnchorOffset = new Vector3(-_Width / 2f, -_Height, 0f); break;
                case EAnchor.TOP_RIGHT: 	AnchorOffset = new Vector3(-_Width, -_Height, 0f); break;
                case EAnchor.LEFT: 			AnchorOffset = new Vector3(0f, -_Height / 2f, 0f); break;
                case EAnchor.RIGHT: 		AnchorOffset = new Vector3(-_Width, -_Height / 2f, 0f); break;
                case EAnchor.BOTTOM_LEFT: 	AnchorOffset = new Vector3(0f, 0f, 0f); break;
                case EAnchor.BOTTOM: 		AnchorOffset = new Vector3(-_Width / 2f, 0f, 0f); break;
                case EAnchor.BOTTOM_RIGHT: 	AnchorOffset = new Vector3(-_Width, 0f, 0f); break;
            }

            // Setup the vertexes
            Mesh _Mesh = CUtils.GetMeshForEdit(_MeshFilter);

            // Determine the sprite ratio vs current ratio
            float Ratio = Mathf.Min(1f, _Width / (_Sprite._Left + _Sprite._Right), _Height / (_Sprite._Top + _Sprite._Bottom));

            // Clamp the left / right / top / bottom to fit with the width / height
            float Left = _Sprite._Left * Ratio;
            // One shared Ratio keeps opposite borders from overlapping. With left and right
            // borders of 20 and a width of 30, Ratio is 30 / 40 = 0.75, giving 15 + 15. Zero
            // borders on an axis with a positive size divide to infinity, which leaves Ratio at 1.
            float Right = _Sprite._Right * Ratio;
            float Top = _Sprite._Top * Ratio;
            float Bottom = _Sprite._Bottom * Ratio;

            // Create the vertices
            _Mesh.vertices = new Vector3[] { 
                (new Vector3(0, 0, 0)) + AnchorOffset, 										// 0
                (new Vector3(Left, 0, 0)) + AnchorOffset, 									// 1
                (new Vector3(0, Bottom, 0)) + AnchorOffset, 									// 2
                (new Vector3(Left, Bottom, 0)) + AnchorOffset, 								// 3

                (new Vector3(_Width - Right, 0, 0)) + AnchorOffset, 						// 4
                (new Vector3(_Width, 0, 0)) + AnchorOffset, 								// 5
                (new Vector3(_Width - Right, Bottom, 0)) + AnchorOffset, 						// 6
                (new Vector3(_Width, Bottom, 0)) + AnchorOffset, 								// 7

                (new Vector3(0, _Height - Top, 0)) + AnchorOffset, 						// 8
                (new Vector3(Left, _Height - Top, 0)) + AnchorOffset, 					// 9
                (new Vector3(0, _Height, 0)) + AnchorOffset, 								// 10
                (new Vector3(Left, _Height, 0)) + AnchorOffset, 							// 11

                (new Vector3(_Width - Right, _Height - Top, 0)) + AnchorOffset, 			// 12
                (new Vector3(_Width, _Height - Top, 0)) + AnchorOffset, 					// 13
                (new Vector3(_Width - Right, _Height, 0)) + AnchorOffset, 					// 14
                (new Vector3(_Width, _Height, 0)) + AnchorOffset, 							// 15
            };

            // Add the colors
            Color[] Colors = new Color[16];

            // Every vertex gets _Color. ChangeColor later overwrites the whole array, so its
            // length must stay at sixteen.
            for (int i = 0; i < 16; i++)
            {
                Colors[i] = _Color;
            }

            _Mesh.colors = Colors;

            // Setup the arrays
            _Mesh.triangles = new int[]
            {
                // Top Left
                0, 2, 3,
                0, 3, 1,
                1, 3, 6,
                1, 6, 4,
                4, 6, 7,
                4, 7, 5,

                //Middle Left
                2, 8, 9,
                2, 9, 3,
                3, 9, 12,
                3, 12, 6,
                6, 12, 13,
                6, 13, 7,

                // Bottom Left
                8, 10, 11,
                8, 11, 9,
                9, 11, 14,
                9, 14, 12,
                12, 14, 15,
                12, 15, 13,
            };

            // The eighteen triangles form nine cells on the four-by-four grid. Each normal faces
            // -z.
            Vector3[] Normals = new Vector3[16];
            for (int i = 0; i < Normals.Length; i++)
            {
                Normals[i] = -Vector3.forward;
            }

            _Mesh.normals = Normals;

            // UVs follow the vertex order but use unscaled border sizes in atlas pixels. When
            // Ratio is below 1, the corner art is squeezed rather than cropped.
            Vector2[] UVs = new Vector2[]
            {
                new Vector2(0, 0) + _Sprite._Offset,									        // Top Left
                new Vector2(_Sprite._Left, 0) + _Sprite._Offset,
                new Vector2(0, _Sprite._Bottom) + _Sprite._Offset,
                new Vector2(_Sprite._Left, _Sprite._Bottom) + _Sprite._Offset,

                new Vector2(_Sprite._Dimensions.x - _Sprite._Right, 0) + _Sprite._Offset,		// Top Right
                new Vector2(_Sprite._Dimensions.x, 0) + _Sprite._Offset,
                new Vector2(_Sprite._Dimensions.x - _Sprite._Right, _Sprite._Bottom) + _Sprite._Offset,
                new Vector2(_Sprite._Dimensions.x, _Sprite._Bottom) + _Sprite._Offset,

                new Vector2(0, _Sprite._Dimensions.y - _Sprite._Top) + _Sprite._Offset,			// Bottom Left
                new Vector2(_Sprite._Left, _Sprite._Dimensions.y - _Sprite._Top) + _Sprite._Offset,
                new Vector2(0, _Sprite._Dimensions.y) + _Sprite._Offset,
                new Vector2(_Sprite._Left, _Sprite._Dimensions.y) + _Sprite._Offset,

                new Vector2(_Sprite._Dimensions.x - _Sprite._Right, _Sprite._Dimensions.y - _Sprite._Top) + _Sprite._Offset,	// Bottom Right
                new Vector2(_Sprite._Dimensions.x, _Sprite._Dimensions.y - _Sprite._Top) + _Sprite._Offset,
                new Vector2(_Sprite._Dimensions.x - _Sprite._Right, _Sprite._Dimensions.y) + _Sprite._Offset,
                new Vector2(_Sprite._Dimensions.x, _Sprite._Dimensions.y) + _Sprite._Offset,
            };

            // Convert to UV scale
            for (int i = 0; i < UVs.Length; i++)
            {
                // Pixel positions divided by the atlas size give 0..1 coordinates, so x = 96 in a
                // 256-wide atlas becomes u = 0.375.
                UVs[i] = new Vector2(UVs[i].x / _Atlas._TextureWidth, UVs[i].y / _Atlas._TextureHeight);
            }

            _Mesh.uv = UVs;

            // Set the mesh
            _MeshFilter.mesh = _Mesh;
        }
        else
        {
            // Without an atlas or sprite, the mesh is emptied and nothing draws. The base call
            // below still records the settings.
            _MeshFilter.mesh.Clear();
        }

        // Records anchor, size, color and sprite GUID in both branches.
        base.CreateMesh();
    }

    /// <summary>
    /// On destroy
    /// </summary>
    public void OnDestroy()
    {
        // _MeshFilter may still be null if CreateMesh never ran, for example when Start found no
        // atlas.
        Init();
        Extensions.DestroyMesh(_MeshFilter);
    }
    #endregion
}
