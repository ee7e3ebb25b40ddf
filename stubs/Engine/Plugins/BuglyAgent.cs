// Stand-in for the Tencent Bugly crash-report agent (BuglyAgent, LogSeverity): there is no crash service, so each log goes to Debug.Log instead of being sent.
public enum LogSeverity { Log, LogDebug, LogInfo, LogWarning, LogAssert, LogError, LogException }

public static class BuglyAgent
{
    public static void PrintLog(LogSeverity level, string format, params object[] args) { UnityEngine.Debug.Log("Bugly " + level + ": " + string.Format(format, args)); }
}
