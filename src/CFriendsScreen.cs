using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The friends list: the invitable friends of the Facebook sign-in, ticked to send them a request.
/// </summary>
public class CFriendsScreen : CBaseScreen
{
    public TextMesh _SelectedCount;
    public List<CFriendItemGUI> _Friends;

    private int selected;

    /// <summary>
    /// A slot for each invitable friend, unticked; the others hidden.
    /// </summary>
    public override void Activate()
    {
        base.Activate();
        List<CInvitableFriend> friends = _GameLogic._Facebook.GetInvitableFriends();
        for (int i = 0; i < _Friends.Count; i++)
        {
            CFriendItemGUI item = _Friends[i];
            item.gameObject.SetActive(i < friends.Count);
            if (i < friends.Count)
            {
                item._Name.text = friends[i].Name;
                item._Token = friends[i].InviteToken;
                item._CheckBox._Checked = false;
                item._CheckBox._Tick.SetActive(false);
            }
        }
        selected = 0;
        _SelectedCount.text = "0";
    }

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

    /// <summary>
    /// The Send button: a request to the ticked friends; with nobody ticked nothing is sent.
    /// </summary>
    public void OnSend()
    {
        List<string> tokens = _Friends.FindAll(f => f.gameObject.activeSelf && f._CheckBox._Checked).ConvertAll(f => f._Token);
        if (tokens.Count > 0)
        {
            CAudioManager.PlayMenuClick();
            _GameLogic._Facebook.SendRequest(tokens, OnRequestSent);
        }
    }

    /// <summary>
    /// Once the request is sent, the screen goes back.
    /// </summary>
    protected virtual void OnRequestSent(bool sent)
    {
        if (sent)
        {
            OnBack();
        }
    }
}
