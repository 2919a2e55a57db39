using UnityEngine;

/// <summary>
/// FUI Sprite Flash
/// </summary>
public class FUISpriteFlash : MonoBehaviour
{
    #region public variables
    /// <summary>
    /// Must be set, since Update calls it every frame without a null check.
    /// </summary>
    public FUISpriteBase _Sprite;							// Sprite object
    public Color _Color;									// Color to tween from
    public Color _Flash;									// Color to flash to
    public AnimationCurve _FlashAnimation;					// Curve for the flash
    /// <summary>
    /// Progress moves by deltaTime divided by _Time each frame; with 0.5 seconds at 60 frames it
    /// takes about 30 frames.
    /// </summary>
    public float _Time;										// Time to tween in seconds
    #endregion

    #region private variables
    /// <summary>
    /// Progress is clamped to 0..1 and passed to the curve to weight the blend.
    /// </summary>
    private float _Progress;								// Progress
    #endregion

    #region public methods

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        // Increment progress
        _Progress = Mathf.Clamp01(_Progress + (Time.deltaTime / _Time));

        // Update sprite
        _Sprite.ChangeColor(Color.Lerp(_Color, _Flash, _FlashAnimation.Evaluate(_Progress)));

        // Check if progress is 1
        if (_Progress >= 1f)
        {
            // The component turns itself off once the flash ends, so Update stops running.
            enabled = false;
        }
    }

    /// <summary>
    /// Flash this instance
    /// </summary>
    public void Flash()
    {
        enabled = true;
        _Progress = 0f;
        // The first colour is applied right away instead of waiting a frame.
        Update();
    }

    /// <summary>
    /// Flash a specific color
    /// </summary>
    public void Flash(Color color)
    {
        _Flash = color;
        Flash();
    }
    #endregion
}
