/// <summary>
/// 跑马灯排队信息
/// </summary>
public class NoticeInfo
{
    /// <summary>
    /// Per-entry repeat count; when a queued entry is replayed it is always run once.
    /// </summary>
    public int Num;
    /// <summary>
    /// Scroll time in seconds, computed with the same formula RollNotice uses when rolling
    /// immediately.
    /// </summary>
    public float Duration;
    public string Message = string.Empty;
}
