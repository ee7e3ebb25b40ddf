namespace UIFrameWork
{
    /// <summary>Which root a window goes under: pop-ups render above normal windows.</summary>
    public enum UIWindowType
    {
        Normal,
        PopUp,
    }

    /// <summary>What showing a window does to the others.</summary>
    public enum UIWindowShowMode
    {
        DoNothing,
        HideOtherWindow,
    }

    /// <summary>WithBg puts a dark blocking backdrop behind the window.</summary>
    public enum UIWindowColliderMode
    {
        None,
        WithBg,
    }

    /// <summary>NormalNavigation makes the window a root: showing it hides the other normal windows.</summary>
    public enum UIWindowNavigationMode
    {
        IgnoreNavigation,
        NormalNavigation,
    }

    /// <summary>Icon of the tip window; Null is the same as EmptyWindowIcon (no icon).</summary>
    public enum eHintWindowIcon
    {
        EmptyWindowIcon = 0,
        Null = 0,
        coin,
        disconnected,
    }
}
