using System;
using UnityEngine;

namespace UIFrameWork
{
    /// <summary>
    /// Base of every window. Awake sets the id and runs InitWindowOnAwake; showing and hiding switch
    /// the window object on and off. UICenterMasterManager reads windowData to place the window.
    /// </summary>
    public abstract class UIBaseWindow : MonoBehaviour
    {
        /// <summary>Type, show, collider and navigation modes; windows set them in InitWindowCoreData.</summary>
        protected WindowCoreData windowData = new WindowCoreData();

        public WindowID ID { get; protected set; }

        /// <summary>A plain flag the windows set around their enter animation.</summary>
        public bool IsLock { get; set; }

        public WindowCoreData WindowData
        {
            get { return windowData; }
        }

        protected void Awake()
        {
            SetWindowId();
            InitWindowOnAwake();
        }

        protected abstract void SetWindowId();

        public virtual void InitWindowOnAwake()
        {
        }

        /// <summary>The defaults are the field's: a normal window, no backdrop, no navigation.</summary>
        protected virtual void InitWindowCoreData()
        {
        }

        public virtual void ShowWindow(BaseWindowContextData contextData)
        {
            gameObject.SetActive(true);
        }

        public virtual void HideWindow(Action action = null)
        {
            gameObject.SetActive(false);
            if (action != null)
            {
                action();
            }
        }

        public virtual void ResetWindow()
        {
        }
    }
}
