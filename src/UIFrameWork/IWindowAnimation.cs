using System;

namespace UIFrameWork
{
    /// <summary>
    /// Enter and quit animations of a window. The windows run them from their own ShowWindow; the
    /// manager calls none of them.
    /// </summary>
    public interface IWindowAnimation
    {
        void EnterAnimation(Action onComplete);
        void QuitAnimation(Action onComplete);
        void ResetAnimation();
    }
}
