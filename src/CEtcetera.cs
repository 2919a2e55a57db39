using System;
using UnityEngine;

/// <summary>
/// The phone's native alerts and the mail composer.
/// </summary>
public class CEtcetera : MonoBehaviour
{
    public enum EmailType { Share, Support, Suggest }

    public event Action<string> AlertButtonClickedEvent;

    /// <summary>
    /// Opens a mailto: link with the address, subject and body of that kind of mail.
    /// </summary>
    public void OpenEmailComposer(EmailType type)
    {
        string address = string.Empty;
        string subject;
        string body = string.Empty;
        switch (type)
        {
            case EmailType.Share:
                subject = "A picture quiz for you";
                body = "Guess the pictures with me: http://www.quizgame.example";
                break;
            case EmailType.Support:
                address = "support@quizgame.example";
                subject = "Support request";
                break;
            default:
                address = "ideas@quizgame.example";
                subject = "A suggestion";
                break;
        }
        Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", address, Uri.EscapeDataString(subject), Uri.EscapeDataString(body)));
    }

    public void AskForProgressReset()
    {
        NativeAlert.Show("Reset progress", "All your progress will be lost.", new[] { "Cancel", "Reset now!" }, OnAlertButton);
    }

    /// <summary>
    /// An alert with one button; its press is raised only when reportClick.
    /// </summary>
    public void ShowPopUp(string title, string message, string button, bool reportClick)
    {
        NativeAlert.Show(title, message, new[] { button }, reportClick ? OnAlertButton : null);
    }

    private void OnAlertButton(string label)
    {
        if (AlertButtonClickedEvent != null)
            AlertButtonClickedEvent(label);
    }
}
