// Stand-in for the Facebook sign-in component: Login succeeds unless a test sets _LoginFails.
using System;
using UnityEngine;

public class CFacebook : MonoBehaviour
{
    /// <summary>
    /// A test sets it to make the sign-in fail.
    /// </summary>
    public bool _LoginFails;

    public bool IsLoggedIn { get; private set; }

    public event Action<bool> LoginEvent;

    public void Login()
    {
        IsLoggedIn = !_LoginFails;
        Debug.Log(IsLoggedIn ? "(Facebook signed in)" : "(Facebook sign-in failed)");
        if (LoginEvent != null)
            LoginEvent(IsLoggedIn);
    }
}
