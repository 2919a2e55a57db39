using UnityEngine;

/// <summary>
/// FUI Checkbox
/// </summary>
public class FUICheckbox : FUIWidget
{
    #region public variables
    public GameObject _Tick;						// Shown while checked
    public FUIEventHandler _OnCheckedChange;		// Invoked with the new value
    public bool _Checked;							// Whether checked
    #endregion

    #region public methods

    /// <summary>
    /// On click handler: toggles the check.
    /// </summary>
    public override void OnClick()
    {
        _Checked = !_Checked;
        _Tick.SetActive(_Checked);
        FUIRoot.SendMessage(_OnCheckedChange, _Checked);
    }
    #endregion
}
