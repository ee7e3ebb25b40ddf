/// <summary>
/// One shared instance per type, made on first use. T need not derive from Singleton;
/// when it does, OnInit runs once right after construction.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T instance;
    private static readonly object sync = new object();

    /// <summary>The shared instance, made on the first call.</summary>
    public static T GetInstance()
    {
        if (instance == null)
        {
            // Monitor locks are re-entrant, so a constructor may reach other singletons.
            lock (sync)
            {
                if (instance == null)
                {
                    T created = new T();
                    instance = created;
                    (created as Singleton<T>)?.OnInit();
                }
            }
        }
        return instance;
    }

    /// <summary>Same object as GetInstance().</summary>
    public static T Instance
    {
        get { return GetInstance(); }
    }

    /// <summary>Called once after the instance is made.</summary>
    public virtual void OnInit()
    {
    }
}
