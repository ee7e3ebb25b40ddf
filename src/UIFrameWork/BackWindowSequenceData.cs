/*
 * Two data holders for the window framework: one groups a window's display, switch, collider and
 * navigation settings, the other pairs a window to hide with window IDs to show on going back.
 */
using System.Collections.Generic;

namespace UIFrameWork
{
    public class WindowCoreData
    {
        public bool forceClearNavigation;//是否强制清除当前界面导航
        public UIWindowType windowType;//界面显示类型
        public UIWindowShowMode showMode;//界面UI切换效果
        public UIWindowColliderMode colliderMode;//界面collier的类型
        public UIWindowNavigationMode navigationMode;//界面导航效果，屏幕自动后退人物流程也是根据着个设置的方式倒序返回界面
    }

    public class BackWindowSequenceData
    {
        public UIBaseWindow hideTargetWindow;
        public List<WindowID> backShowTargets;
    }

}
