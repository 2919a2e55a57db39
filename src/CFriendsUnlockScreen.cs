/// <summary>
/// The friends list opened from the unlock form; it goes back to the game.
/// </summary>
public class CFriendsUnlockScreen : CFriendsScreen
{
    public override void OnBack()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldOutHorizontal(_GameLogic._GameScreen);
    }
}
