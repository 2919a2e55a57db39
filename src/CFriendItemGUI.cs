/*
 * A friend-list row that forwards checkbox changes to the friends unlock screen when it is
 * current, and to the regular friends screen otherwise.
 */
using UnityEngine;

public class CFriendItemGUI : CInteractionBase
{
    public FUICheckbox _CheckBox;
    public FUIButton _Button;
    public TextMesh _Name;
    public string _Token;

    public void OnCheckedChange(bool isChecked)
    {
        if (_GameLogic._CurrentScreen == _GameLogic._FriendsUnlockScreen)
            _GameLogic._FriendsUnlockScreen.OnSelect(isChecked);
        else
            _GameLogic._FriendsScreen.OnSelect(isChecked);
    }
}
