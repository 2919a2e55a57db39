using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level grid: solved levels and the current one can be opened.
/// </summary>
public class CThumbsScreen : CBaseScreen
{
    public List<CThumbItemGUI> _Thumbs;

    public override void OnBack()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldOutHorizontal(_GameLogic._GameScreen);
    }

    /// <summary>
    /// A thumb for each playable level, its icon shown when solved and the focus on the current one.
    /// </summary>
    public void FillGrid(CLevelData data)
    {
        int playable = data.PlayableLevels(_GameLogic._Player._UpdatePacksUnlocked);
        for (int i = 0; i < _Thumbs.Count; i++)
        {
            CThumbItemGUI thumb = _Thumbs[i];
            thumb._Id = i + 1;
            thumb.gameObject.SetActive(i < playable);
            thumb._Icon.SetActive(IsSolved(thumb._Id));
            thumb._Focus.SetActive(thumb._Id == _GameLogic._Player._Progress && !IsSolved(thumb._Id));
        }
    }

    public void OnThumbPress(CThumbItemGUI thumb)
    {
        if (IsSolved(thumb._Id) || thumb._Id == _GameLogic._Player._Progress)
        {
            CAudioManager.PlayMenuClick();
            _GameLogic._GameScreen.LoadLevel(thumb._Id, IsSolved(thumb._Id));
            _GameLogic.FoldOutHorizontal(_GameLogic._GameScreen);
        }
    }

    private bool IsSolved(int level)
    {
        return level < _GameLogic._Player._Progress || _GameLogic._Player._FinishedLastLevel;
    }
}
