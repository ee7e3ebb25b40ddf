using UnityEngine;

/// <summary>
/// Child lookups called on a GameObject.
/// </summary>
public static class GameObjectExtension
{
    /// <summary>Same as GameUtility.FindDeepChild&lt;T&gt;: a direct child first, then depth-first.</summary>
    public static T FindDeepChild<T>(this GameObject target, string childName) where T : Component
    {
        return GameUtility.FindDeepChild<T>(target, childName);
    }
}
