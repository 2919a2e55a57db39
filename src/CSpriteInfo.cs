using UnityEngine;

/// <summary>
/// Sprite information
/// </summary>
[System.Serializable]
public class CSpriteInfo
{
    #region public variables

    /// <summary>
    /// The GUID is the key the atlas uses to look this sprite up.
    /// </summary>
    public string _GUID;						// Sprite GUID
    public float _Left;							// Left offset amount
    public float _Right;						// Right offset amount
    public float _Bottom;						// Bottom offset amount
    public float _Top;							// Top offset amount
    /// <summary>
    /// The offset and dimensions are in atlas pixels, not UVs.
    /// </summary>
    public Vector2 _Offset;					// Position in the atlas
    public Vector2 _Dimensions;				// Sprite dimensions

    #endregion
}
