using UnityEngine;

/// <summary>
/// Color scheme
/// </summary>
[System.Serializable]
public class CColorScheme
{
    #region public variables
    /// <summary>
    /// Identifies which scheme this set of colours belongs to.
    /// </summary>
    public CGameLogic.EColorSchemeType	_Type;		// Type of scheme
    public Color						_Primary;	// Primary color
    public Color						_Icon;		// Icon color (for recycling icon)
    public Color						_PressDown; // Color for page pressdown / highlight
    #endregion
}
