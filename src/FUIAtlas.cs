using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The texture atlas the sprites are cut from.
/// </summary>
public class FUIAtlas : MonoBehaviour
{
    public int _TextureWidth;
    public int _TextureHeight;
    public List<CSpriteInfo> _Sprites = new List<CSpriteInfo>();

    /// <summary>
    /// The sprite with that GUID, or null.
    /// </summary>
    public CSpriteInfo GetSprite(string guid)
    {
        return _Sprites.Find(sprite => sprite._GUID == guid);
    }
}
