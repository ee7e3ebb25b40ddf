using UnityEngine;
using System;
using System.Text;

namespace IxrilorCustom
{
    /// <summary>
    /// 自定义Debug类。修复之前的版本中显示行号为DebugSystem的问题。
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// 是否运行在Unity编辑器或移动端设备"调试模式"
        /// </summary>
        public static readonly bool Develop;

        /// <summary>
        /// Unity 编辑器模式,Android调试模式,Ios调试模式为true
        /// <remarks>
        /// UNITY_EDITOR为Unity提供的标识符
        /// <seealso>http://docs.unity3d.com/Documentation/Manual/PlatformDependentCompilation.html</seealso>
        /// </remarks>
        /// </summary>
        static Debug()
        {
            Develop = Application.isEditor || UnityEngine.Debug.isDebugBuild;
        }

        public static void Log(object message)
        {
#if (UNITY_EDITOR || DEVELOPMENT_BUILD)
            UnityEngine.Debug.Log(message);
#endif
        }

        public static void Log(object message, UnityEngine.Object context)
        {
#if (UNITY_EDITOR || DEVELOPMENT_BUILD)
            UnityEngine.Debug.Log(message, context);
#endif
        }

        public static void LogWarning(object message)
        {
#if (UNITY_EDITOR || DEVELOPMENT_BUILD)
            UnityEngine.Debug.LogWarning(message);
#endif
        }

        public static void LogWarning(object message, UnityEngine.Object context)
        {
#if (UNITY_EDITOR || DEVELOPMENT_BUILD)
            UnityEngine.Debug.LogWarning(message, context);
#endif
        }

        public static void LogError(object message)
        {
#if (UNITY_EDITOR || DEVELOPMENT_BUILD)
            UnityEngine.Debug.LogError(message);
#endif
        }

        public static void LogError(object message, UnityEngine.Object context)
        {
            UnityEngine.Debug.LogError(message, context);
        }

        /// <summary>  
        /// 计算字符串的MD5值  
        /// </summary>  
        /// <param name="source">字符串值</param>  
        /// <returns>字符串的MD5校验值</returns>  
        public static string GetMD5Hash(string source)
        {
            return GetMD5Hash(Encoding.Default.GetBytes(source));
        }

        /// <summary>  
        /// 计算指定字节的MD5值  
        /// </summary>  
        /// <param name="source">字节</param>  
        /// <returns>MD5校验值</returns>  
        public static string GetMD5Hash(byte[] source)
        {
            var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            var md5Out = md5.ComputeHash(source);

            return BitConverter.ToString(md5Out).ToLower().Replace("-", "");
        }

        public static void Exception(Exception ex)
        {
            UnityEngine.Debug.LogError(ex.Message + "\n" + ex.StackTrace);
        }
        public static void Info(params object[] param)
        {
            StringBuilder sb = new StringBuilder("Ixrilor-->");
            for (int i = 0; i < param.Length; i++)
            {
                sb.Append(param[i] + "|");
            }
            UnityEngine.Debug.Log(sb.ToString());
        }
        public static void InfoWarning(params object[] param)
        {
            StringBuilder sb = new StringBuilder("Ixrilor-->");
            for (int i = 0; i < param.Length; i++)
            {
                sb.Append(param[i] + "|");
            }
            UnityEngine.Debug.LogWarning(sb.ToString());
        }
        public static void Error(params object[] param)
        {
            StringBuilder sb = new StringBuilder("<color=#FF0000FF>Ixrilor--</color>");
            for (int i = 0; i < param.Length; i++)
            {
                sb.Append("<color=#FF0000FF>" + param[i] + "|</color>");
            }
            UnityEngine.Debug.LogError(sb.ToString());
        }
    }
}
