// Stand-in for the Facebook sign-in component: Login succeeds unless a test sets _LoginFails; once
// signed in it gives a few invitable friends, and a request to their invite tokens is printed and
// answered as sent. It is compiled with the game (src/Program.csproj), since it hands out the
// game's CInvitableFriend.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CFacebook : MonoBehaviour
{
    /// <summary>
    /// A test sets it to make the sign-in fail.
    /// </summary>
    public bool _LoginFails;

    private readonly List<CInvitableFriend> friends = new List<CInvitableFriend>
    {
        new CInvitableFriend("invite-alex", "Alex", string.Empty, true),
        new CInvitableFriend("invite-sam", "Sam", string.Empty, true),
        new CInvitableFriend("invite-kim", "Kim", string.Empty, true),
    };

    public bool IsLoggedIn { get; private set; }

    public event Action<bool> LoginEvent;

    public void Login()
    {
        IsLoggedIn = !_LoginFails;
        Debug.Log(IsLoggedIn ? "(Facebook signed in)" : "(Facebook sign-in failed)");
        if (LoginEvent != null)
            LoginEvent(IsLoggedIn);
    }

    /// <summary>
    /// The signed-in player's friends who can be invited; none before sign-in.
    /// </summary>
    public List<CInvitableFriend> GetInvitableFriends()
    {
        return IsLoggedIn ? friends : new List<CInvitableFriend>();
    }

    /// <summary>
    /// Sends a request to the friends with those invite tokens and answers whether it was sent.
    /// </summary>
    public void SendRequest(List<string> inviteTokens, Action<bool> onSent)
    {
        List<string> names = friends.FindAll(f => inviteTokens.Contains(f.InviteToken)).ConvertAll(f => f.Name);
        Debug.Log("(Facebook request sent to " + string.Join(", ", names) + ")");
        onSent(true);
    }
}
