/*
 * A thumbnail tile that passes itself to the thumbs screen when pressed.
 */
using UnityEngine;

public class CThumbItemGUI : CInteractionBase
{
    public GameObject _Icon;
    public FUISolidSprite _Background;
    public GameObject _Focus;
    public int _Id;

    public void OnThumbPress()
    {
        _GameLogic._ThumbsScreen.OnThumbPress(this);
    }
}
