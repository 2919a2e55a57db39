/// <summary>
/// The friends list opened from the unlock form; a request sent from it opens the next update pack,
/// and it goes back to the game.
/// </summary>
public class CFriendsUnlockScreen : CFriendsScreen
{
    public override void OnBack()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldOutHorizontal(_GameLogic._GameScreen);
    }

    /// <summary>
    /// A player who had finished the last playable level moves on to the first new one.
    /// </summary>
    protected override void OnRequestSent(bool sent)
    {
        if (sent)
        {
            CPlayer player = _GameLogic._Player;
            CLevelData data = _GameLogic._GameScreen._LevelData;
            if (player._FinishedLastLevel)
            {
                player._Progress = data.PlayableLevels(player._UpdatePacksUnlocked) + 1;
                player._FinishedLastLevel = false;
            }
            player._UpdatePacksUnlocked++;
            _GameLogic.SavePlayer();
            _GameLogic._ThumbsScreen.FillGrid(data);
            _GameLogic._GameScreen.LoadLevel(player._Progress, player._FinishedLastLevel);
        }
        base.OnRequestSent(sent);
    }
}
