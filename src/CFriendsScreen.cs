using UnityEngine;

/// <summary>
/// The friends list: counts the friends ticked.
/// </summary>
public class CFriendsScreen : CBaseScreen
{
    public TextMesh _SelectedCount;

    private int selected;

    public override void OnBack()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldOutHorizontal(_GameLogic._MenuScreen);
    }

    public void OnSelect(bool isChecked)
    {
        selected += isChecked ? 1 : -1;
        _SelectedCount.text = selected.ToString();
    }
}
