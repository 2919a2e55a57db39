using UnityEngine;

/// <summary>
/// FUI Sprite
/// </summary>
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[ExecuteInEditMode]
public class FUISpriteBase : MonoBehaviour
{
    #region public variables
    public FUIAtlas _Atlas;						// Atlas object
    public string _SpriteGUID;					// Sprite to find in the atlas. Use GUID to reference the correct name
    /// <summary>
    /// Decides which point of the Width by Height box sits at the transform origin.
    /// </summary>
    public EAnchor _Anchor;						// Anchor

    public float _Width = 100f;					// Width
    public float _Height = 100f;				// Height
    public Color _Color = Color.white;			// Color
    #endregion

    #region protected variables
    /// <summary>
    /// Looked up from the atlas in Start, so it stays null until then.
    /// </summary>
    protected CSpriteInfo _Sprite;				// Sprite
    protected MeshFilter _MeshFilter;			// Mesh Filter
	
    #endregion

    #region private variables
    /// <summary>
    /// The values the mesh was last built with, written only by CreateMesh.
    /// </summary>
    private EAnchor _CurrentAnchor;				// Current anchor
    private float _CurrentWidth;				// Current width
    private float _CurrentHeight;				// Current height
    private Color _CurrentColor;				// Current color
    private string _CurrentSpriteGUID;			// Currently assigned sprite

    #endregion

    #region public methods

    /// <summary>
    /// Initialize this class
    /// </summary>
    protected void Init()
    {
        // Get the mesh filter
        if (_MeshFilter == null)
        {
            // Looked up once and cached; RequireComponent makes sure a MeshFilter exists.
            _MeshFilter = GetComponent<MeshFilter>();
        }
    }

    #endregion

    #region private & protected methods

	
    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {
        if (_Atlas != null)
        {
            // With no atlas, no sprite is looked up and no mesh is built.
            _Sprite = _Atlas.GetSprite(_SpriteGUID);
            CreateMesh();
        }
    }

    /// <summary>
    /// Create the mesh
    /// </summary>
    [ContextMenu("Create Mesh")]
    protected virtual void CreateMesh()
    {
        // Store the current anchor
        _CurrentAnchor = _Anchor;
        // Subclasses call this last so these values match the mesh just built.
        _CurrentWidth = _Width;
        _CurrentHeight = _Height;
        _CurrentColor = _Color;
        _CurrentSpriteGUID = _SpriteGUID;
    }

    /// <summary>
    /// Changes the color of the object
    /// </summary>
    public void ChangeColor(Color color)
    {
        // Force update of color
        _Color = color;

        // Only the vertex colours change here, so colour updates avoid a full rebuild.
        Init();

        // Reference the mesh
        Mesh Mesh = _MeshFilter.mesh;

        // Make sure the mesh exists
        if (Mesh != null)
        {
            // Update all the mesh's colors
            Color[] Colors = Mesh.colors;

            // Works for any vertex count, so sliced and plain meshes are both handled.
            for (int i = 0; i < Colors.Length; i++)
            {
                Colors[i] = color;
            }

            Mesh.colors = Colors;
        }
    }

    /// <summary>
    /// Sets the width of the widget.
    /// </summary>
    public void SetWidth(float width)
    {
        // Init runs before the rebuild in case this is called before Start.
        Init();

        _Width = width;

        // Create the mesh
        CreateMesh();
    }

    /// <summary>
    /// Sets the height of the widget.
    /// </summary>
    public void SetHeight(float height)
    {
        // Init runs before the rebuild in case this is called before Start.
        Init();

        _Height = height;

        // Create the mesh
        CreateMesh();
    }
	#endregion
}
