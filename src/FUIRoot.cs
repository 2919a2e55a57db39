public static class FUIRoot
{
    /// <summary>
    /// Calls the handler's method on its target with the value; nothing when either is missing.
    /// </summary>
    public static void SendMessage(FUIEventHandler handler, object value)
    {
        if (handler != null && handler._Target != null)
        {
            handler._Target.SendMessage(handler._Method, value);
        }
    }
}
