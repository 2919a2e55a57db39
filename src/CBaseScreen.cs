using UnityEngine;

/// <summary>
/// Base of every screen: each reaches the game through _GameLogic.
/// </summary>
public class CBaseScreen : MonoBehaviour
{
    public CGameLogic _GameLogic;

    /// <summary>
    /// Shows the screen's object.
    /// </summary>
    public virtual void Activate()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnResize()
    {
    }

    public virtual void OnBack()
    {
    }

    public virtual void SetColorScheme(CColorScheme scheme)
    {
    }
}
