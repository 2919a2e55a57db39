using UnityEngine;

public class CExitScreen : CBaseScreen
{
    /// <summary>
    /// Shows the screen and quits the application.
    /// </summary>
    public override void Activate()
    {
        base.Activate();
        Application.Quit();
    }
}
