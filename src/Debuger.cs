/// <summary>
/// Project debug helper; forwards to IxrilorCustom.Debug.
/// </summary>
public static class Debuger
{
    public static void Log(string message)
    {
        IxrilorCustom.Debug.Log(message);
    }
}
