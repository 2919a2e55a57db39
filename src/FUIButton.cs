using UnityEngine;

/// <summary>
/// FUI Button
/// </summary>
public class FUIButton : FUIWidget
{
    #region public variables
    public Color _NormalColor = Color.white;		// Sprite color
    public Color _PressColor = Color.white;			// Sprite color while pressed
    public FUISpriteBase _Sprite;					// Sprite to color
    public FUIEventHandler _OnClick;				// Invoked on click while enabled
    #endregion

    #region private variables
    private bool _Pressed;							// Whether currently pressed
    private bool _Enabled = true;					// Whether clicks are sent
    #endregion

    #region public methods

    /// <summary>
    /// On press handler
    /// </summary>
    public override void OnPress(bool pressed)
    {
        _Pressed = pressed;
        UpdateState();
    }

    /// <summary>
    /// On click handler: sends _OnClick only while enabled.
    /// </summary>
    public override void OnClick()
    {
        if (_Enabled)
        {
            FUIRoot.SendMessage(_OnClick, this);
        }
    }

    public void SetEnabled(bool enabled)
    {
        _Enabled = enabled;
        UpdateState();
    }

    /// <summary>
    /// Colors the sprite: the press color while pressed, else the normal color, at half alpha while
    /// disabled.
    /// </summary>
    public void UpdateState()
    {
        Color color = _Pressed ? _PressColor : _NormalColor;
        if (!_Enabled)
        {
            color.a *= 0.5f;
        }
        if (_Sprite != null)
        {
            _Sprite.ChangeColor(color);
        }
    }
    #endregion
}
