using UnityEngine;

/// <summary>
/// Base of the items a player taps: each reaches the game through _GameLogic.
/// </summary>
public class CInteractionBase : MonoBehaviour
{
    public CGameLogic _GameLogic;
}
