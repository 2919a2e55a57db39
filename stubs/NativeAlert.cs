// Stand-in for the phone's native alert dialog: it writes the title, message and button labels to
// the console, and the host or a test presses one of them.
using System;

public static class NativeAlert
{
    private static string[] buttons;
    private static Action<string> onPressed;

    public static void Show(string title, string message, string[] buttonLabels, Action<string> onButtonPressed)
    {
        Console.WriteLine(string.Format("(alert) {0}: {1} [{2}]", title, message, string.Join("] [", buttonLabels)));
        buttons = buttonLabels;
        onPressed = onButtonPressed;
    }

    /// <summary>
    /// Presses the open alert's button with that label; false when there is none.
    /// </summary>
    public static bool Press(string label)
    {
        if (buttons == null || Array.IndexOf(buttons, label) < 0)
        {
            return false;
        }
        Action<string> pressed = onPressed;
        buttons = null;
        onPressed = null;
        if (pressed != null)
            pressed(label);
        return true;
    }
}
