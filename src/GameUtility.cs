/*
 * Static helpers for a Unity UI game: a blocking ping, reflection copying of same-named public
 * properties, parsing comma and colon separated strings, recursive child search and layer setting,
 * world-to-UI coordinate conversion, text width, and sibling-order helpers. Both coordinate
 * helpers look up the object named "UI Root" and its CanvasScaler on every call. The sibling-order
 * helpers share GetPanelSorted, which gathers the target and its active descendants and orders
 * them by sibling index. AddColliderBgToTarget uses FindDeepChild to avoid adding a second
 * background.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System;
using Object = UnityEngine.Object;
public class GameUtility
{
    /// <summary>
    /// 获取和服务器的网络延迟  
    /// </summary>
    /// <returns>延迟大小 (毫秒)</returns>
    public static int GetNetworkDelay(string ip)
    {
        float delay;

        // The ping runs on its own: this call waits for it, up to a second.
        Ping ping = new Ping(ip);
        // Polls every 10 ms, so the loop runs at most 100 times, and Thread.Sleep blocks the
        // calling thread for the whole wait.
        for (int waited = 0; !ping.isDone && waited < 1000; waited += 10)
        {
            System.Threading.Thread.Sleep(10);
        }
        // Returns -1 when the ping has not finished in that time.
        if (ping != null && ping.isDone)
        {
            delay = ping.time;
            ping.DestroyPing();
            ping = null;

            // The reported round-trip time is in milliseconds.
            return Mathf.RoundToInt(delay);
        }

        // The unfinished ping is still destroyed before -1 is reported.
        ping.DestroyPing();
        return -1;
    }

    //////////////////////////////////////////////////////////////////////////
    //主要是反射用 通过反射属性名称来获取属性
    public static PropertyInfo[] GetPropertyInfos(Type type)
    {
        // Only public instance properties are returned; static and non-public ones are skipped.
        return type.GetProperties(BindingFlags.Public
                                       | BindingFlags.Instance
                                       );
    }
    /// <summary>
    /// 反射赋值
    /// </summary>
    /// <typeparam name="S"></typeparam>
    /// <typeparam name="T"></typeparam>
    /// <param name="s"></param>
    /// <param name="t"></param>
    public static void AutoMapping<S, T>(S s, T t)
    {
        // Properties come from the runtime types of s and t, not from S and T, so members of
        // derived types take part; a null s or t throws on GetType.
        PropertyInfo[] sInfos = GetPropertyInfos(s.GetType());
        Type tType = t.GetType();
        for (int i = 0; i < sInfos.Length; i++)
        {
            // Matching is by exact name only, not by type; a same-named target property of an
            // incompatible type makes SetValue throw.
            PropertyInfo pi = tType.GetProperty(sInfos[i].Name);
            var value = sInfos[i].GetValue(s, null);
            // Null source values are skipped, so they never overwrite what the target already
            // holds.
            if (pi != null && value != null)
            {
                pi.SetValue(t, value, null);

                Debuger.Log(string.Format("<color=green>反射变量->{0} |||反射值 ->{1} </color>：", sInfos[i], value));
            }

        }
    }

    /// <summary> 判断一个string类型的字符串,是否全是数字  
    /// <param name="str">string 字符串</param>  
    /// <returns>bool</returns>  
    public static bool IsNum(string str)
    {
        // An empty string has nothing to reject and returns true, and a null string throws. Only
        // ASCII 0 to 9 pass, so "-5", "1.5" and " 7" all return false.
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] < '0' || str[i] > '9')
                //当存在不是数字的时候,返回false  
                return false;
        }
        //全部是数字的时候,返回true  
        return true;
    }
    //////////////////////////////////////////////////////////////////////////
    //string 分割转化工具
    public static List<string> StringToStringList(string origin, char symbol)
    {
        // Split keeps empty entries, so "a,,b" gives three items with an empty middle one, and ""
        // gives one empty string.
        List<string> strList = new List<string>();
        string[] strs1 = origin.Split(symbol);
        for (int i = 0; i < strs1.Length; i++)
        {
            strList.Add(strs1[i]);
        }
        return strList;
    }
    public static List<string> StringToStringList(string origin)
    {
        List<string> strList = new List<string>();
        string[] strs1 = origin.Split(',');
        for (int i = 0; i < strs1.Length; i++)
        {
            strList.Add(strs1[i]);
        }
        return strList;
    }
    public static Dictionary<int, float> StringToIntFloatDictionary(string origin)
    {
        Dictionary<int, float> dic = new Dictionary<int, float>();
        string[] strs1 = origin.Split(',');
        foreach (var item in strs1)
        {
            // Each entry must be key:value, and repeated keys add their values, e.g.
            // "1:0.5,2:1,1:0.25" gives {1: 0.75, 2: 1}. Values parse with the invariant culture,
            // so '.' is the decimal point. An entry without ':' throws IndexOutOfRangeException on
            // s[1], and an empty origin throws FormatException.
            string[] s = item.Split(':');
            if (dic.ContainsKey(Convert.ToInt32(s[0])))
            {
                dic[Convert.ToInt32(s[0])] += (float)Convert.ToDouble(s[1], System.Globalization.CultureInfo.InvariantCulture);
                continue;
            }
            dic.Add(Convert.ToInt32(s[0]), (float)Convert.ToDouble(s[1], System.Globalization.CultureInfo.InvariantCulture));
        }
        return dic;
    }

    public static Dictionary<string, int> StringToStringDictionary(string origin)
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        string[] strs1 = origin.Split(',');
        foreach (var item in strs1)
        {
            // Same key:value parsing with string keys and int values; duplicates are summed, e.g.
            // "a:2,b:1,a:3" gives {a: 5, b: 1}. Keys are kept exactly as written, spaces included.
            string[] s = item.Split(':');
            if (dic.ContainsKey(s[0]))
            {
                dic[s[0]] += Convert.ToInt32(s[1]);
                continue;
            }
            dic.Add(s[0], Convert.ToInt32(s[1]));
        }
        return dic;
    }

    public static List<int> StringToIntList(string origin)
    {
        List<int> strList = new List<int>();
        string[] strs1 = origin.Split(',');
        for (int i = 0; i < strs1.Length; i++)
        {
            // Empty entries are skipped, so "1,,2," gives [1, 2] and "" gives an empty list; other
            // non-numeric entries still throw from Convert.ToInt32.
            if (strs1[i] != System.String.Empty)
            {
                strList.Add(Convert.ToInt32(strs1[i]));
            }
        }
        return strList;
    }

    //////////////////////////////////////////////////////////////////////////
    //查找子物体
    public static Transform FindDeepChild(GameObject _target, string _childName)
    {
        Transform result = null;
        // Find matches a direct child name or a slash-separated path. Only if that fails does the
        // search go into each child in order, returning the first match found depth-first.
        result = _target.transform.Find(_childName);
        if (result == null)
            foreach (Transform child in _target.transform)
            {
                result = FindDeepChild(child.gameObject, _childName);
                if (result != null)
                    return result;
            }

        return result;
    }
    public static T FindDeepChild<T>(GameObject _target, string _childName) where T : Component
    {
        Transform targetChildTransform = FindDeepChild(_target, _childName);
        if (targetChildTransform != null)
        {
            // Also returns null when the matching child has no T component.
            return targetChildTransform.gameObject.GetComponent<T>();
        }

        return null;
    }
    /// <summary>
    /// 添加孩子节点
    /// </summary>
    /// <param name="target"></param>
    /// <param name="child"></param>
    public static void AddChildToTarget(Transform target, Transform child)
    {
        // Setting parent keeps the world transform, so the local scale, position and rotation are
        // reset afterwards to sit exactly on the target. The child and every descendant then take
        // the target's layer.
        child.parent = target;
        child.localScale = Vector3.one;
        child.localPosition = Vector3.zero;
        child.localEulerAngles = Vector3.zero;
        ChangeChildLayer(child, target.gameObject.layer);
    }
    /// <summary>
    ///修改孩子节点层级
    /// </summary>
    /// <param name="t"></param>
    /// <param name="layer"></param>
    public static void ChangeChildLayer(Transform t, int layer)
    {
        t.gameObject.layer = layer;

        // Walks the whole hierarchy depth-first, so every descendant, active or not, ends on the
        // given layer.
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;

            ChangeChildLayer(child, layer);
        }
    }
    /// <summary>
    /// 世界坐标转换界面坐标
    /// </summary>
    /// <param name="wordPosition">世界坐标</param>
    /// <returns></returns>
    public static Vector2 WordToScenePoint(Vector3 wordPosition)
    {


        //定义幕布的大小
        UnityEngine.UI.CanvasScaler canvasScaler = GameObject.Find("UI Root").gameObject.GetComponent<UnityEngine.UI.CanvasScaler>();

        // * 缩放比 = (屏幕宽/参考宽度) *（1-比例）+ (屏幕高/参考高度)*比例
        float scale = Screen.width / canvasScaler.referenceResolution.x * (1 - canvasScaler.matchWidthOrHeight) +
        Screen.height / canvasScaler.referenceResolution.y * (canvasScaler.matchWidthOrHeight);

        // Screen pixels are divided by the linear width/height blend computed above. For example,
        // a 1920x1080 screen with a 960x540 reference and match 0.5 gives scale 2, so pixel (800,
        // 400) becomes (400, 200).
        Vector2 targetVec = RectTransformUtility.WorldToScreenPoint(Camera.main, wordPosition);


        // The origin stays at the bottom-left of the screen, unlike WorldToUI, which centres it.
        return new Vector2(targetVec.x / scale, targetVec.y / scale);
    }
    //转换到参考分辨率的UI坐标系,原点在屏幕中心
    public static Vector2 WorldToUI(Vector3 pos)
    {
        //定义幕布的大小
        UnityEngine.UI.CanvasScaler canvasScaler = GameObject.Find("UI Root").GetComponent<UnityEngine.UI.CanvasScaler>();
        float refWidth = canvasScaler.referenceResolution.x;
        float refHeight = canvasScaler.referenceResolution.y;
        Vector3 ViewportPoint = Camera.main.WorldToViewportPoint(pos);
        // Viewport coordinates run 0 to 1 from the bottom-left. Scaling by the reference size and
        // subtracting half moves the origin to the centre: viewport (0.75, 0.5) with a 1920x1080
        // reference gives (480, 0). The depth value is dropped.
        Vector2 vec2 = (Vector2)new Vector3(ViewportPoint.x * refWidth - refWidth * 0.5f, ViewportPoint.y * refHeight - refHeight * 0.5f);
        return vec2;
    }

    public static float GetTextWidth(UnityEngine.UI.Text text, string msg)
    {
        // Glyphs must be in the font texture at this size and style before GetCharacterInfo can
        // report them.
        text.font.RequestCharactersInTexture(msg, text.fontSize, text.fontStyle);
        CharacterInfo ci;
        float width = 0;
        for (int i = 0; i < msg.Length; i++)
        {
            text.font.GetCharacterInfo(msg[i], out ci, text.fontSize);
            width += ci.advance;
        }

        // Sums each glyph's advance in pixels and adds a fixed 80, so five glyphs of advance 12
        // give 140.
        return width + 80;
    }
    /// <summary>
    /// 得到深度
    /// </summary>
    /// <param name="target"></param>
    /// <param name="maxDepth"></param>
    /// <param name="includeInactive"></param>
    /// <returns></returns>
    public static Transform GetPanelDepthMaxMin(GameObject target, bool maxDepth, bool includeInactive)
    {
        // Because the list is ordered by sibling index, the last entry has the highest index among
        // the target and its active descendants and the first has the lowest. Equal indices under
        // different parents come back in no set order.
        List<Transform> panelsSorted = GetPanelSorted(target);

        if (panelsSorted != null)
        {
            if (maxDepth)
            {
                return panelsSorted[panelsSorted.Count - 1];
            }
            else
            {
                return panelsSorted[0];
            }
        }
        else
        {
            return null;
        }
    }

    public static void SetTargetMinPanelDepth(GameObject obj, int depth)
    {
        List<Transform> panelsSorted = GetPanelSorted(obj);

        if (panelsSorted != null)
        {
            for (int i = 0; i < panelsSorted.Count; i++)
            {
                // Gives consecutive indices starting at depth in sorted order, e.g. depth 3 with
                // three entries sets 3, 4 and 5. Each index applies within that Transform's own
                // parent.
                panelsSorted[i].SetSiblingIndex(depth + i);
            }
        }
    }
    /// <summary>
    /// 得到深度
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="includeInactive"></param>
    /// <returns></returns>
    public static int GetMaxTargetDepth(GameObject obj, bool includeInactive = false)
    {
        // Stays -1 only when nothing is found; otherwise the highest sibling index among the
        // target and its active descendants is returned.
        int result = -1;

        List<Transform> panelsSorted = GetPanelSorted(obj);
        if (panelsSorted != null)
        {
            return panelsSorted[panelsSorted.Count - 1].GetSiblingIndex();
        }
        return result;
    }
    /// <summary>
    /// 添加遮色
    /// </summary>
    /// <param name="target"></param>
    /// <param name="isTransparent"></param>
    /// <returns></returns>
    public static GameObject AddColliderBgToTarget(GameObject target, bool isTransparent)
    {
        // A "WindowBg" anywhere under the target means a background already exists, and null is
        // returned instead of adding another.
        Transform tempTransform = FindDeepChild(target, "WindowBg");

        if (tempTransform == null)
        {
            tempTransform = new GameObject("WindowBg").transform;

            // Adding RectTransform replaces the plain Transform. Anchors from 0 to 1 with zero
            // size and position then stretch it over the whole parent.
            UnityEngine.RectTransform r = tempTransform.gameObject.AddComponent<UnityEngine.RectTransform>();
            r.SetParent(target.transform, false);
            r.anchorMax = Vector3.one;
            r.anchorMin = Vector3.zero;
            r.localPosition = Vector2.zero;
            r.sizeDelta = Vector2.zero;
            UnityEngine.UI.Image image2d = r.gameObject.AddComponent<UnityEngine.UI.Image>();
            image2d.overrideSprite = Resources.Load<Sprite>("Icon/Blcak");
            // The dark version dims what lies behind at 60% alpha. The transparent one still has
            // an Image, so it can catch clicks while invisible.
            if (!isTransparent)
            {
                image2d.color = new Color(0, 0, 0, 0.6f);
            }
            else
            {
                image2d.color = new Color(0, 0, 0, 0);
            }
            // Moving it to the first sibling draws it behind the window's other children.
            image2d.transform.SetAsFirstSibling();
            return r.gameObject;
        }
        return null;
    }
    protected static List<Transform> GetPanelSorted(GameObject target)
    {

        // The result includes the target's own Transform and skips inactive objects.
        Transform[] transformList = target.transform.GetComponentsInChildren<Transform>(false);

        // null comes back only when no Transform is found, and the callers above check for it.
        if (transformList.Length > 0)
        {
            List<Transform> panels = new List<Transform>(transformList);
            panels.Sort(new CompareSubPanels());
            return panels;
        }
        else
        {
            return null;
        }
    }
    private class CompareSubPanels : IComparer<Transform>
    {

        /// <summary>
        /// 获取子面板深度
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public int Compare(Transform left, Transform right)
        {
            // Sibling indices are non-negative, so the difference cannot overflow and its sign
            // gives the order that IComparer expects.
            return left.GetSiblingIndex() - right.GetSiblingIndex();
        }
    }

}
