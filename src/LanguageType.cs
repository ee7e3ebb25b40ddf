/// <summary>
/// Text language; the stored setting defaults to 0, so CN must be 0.
/// </summary>
public enum LanguageType
{
    CN = 0,
    EN = 1,
}
