/*
 * Text-encoding helpers: a round trip through the default encoding, conversions between GB2312 and
 * UTF-8, and a method that logs each character of a fixed string as hexadecimal.
 */
using UnityEngine;
using System.Text;

public class YwTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		test ();
	}

	void test()
	{

	}
	public string GetStr(string text)
	{
        // Characters the default encoding cannot represent come back as that encoding's
        // replacement character.
        byte[] bytes = System.Text.Encoding.Default.GetBytes(text);  
        return System.Text.Encoding.Default.GetString(bytes);  
	}
	
	public static  string gb2312_utf8(string text)
	{
		System.Text.Encoding gb;
		gb = System.Text.Encoding.GetEncoding("gb2312");
		
		System.Text.Encoding utf8;
		utf8 = System.Text.Encoding.GetEncoding("utf-8");
		
		byte[] gb2312 = gb.GetBytes(text);
		// The bytes are converted to UTF-8 and decoded as UTF-8, so text that GB2312 can encode
		// comes back unchanged.
		gb2312=System.Text.Encoding.Convert(gb,utf8,gb2312);
		
		return utf8.GetString(gb2312);
	}
	
	public static  string utf8_gb2312(string text)
	{
		System.Text.Encoding utf8;
		utf8 = System.Text.Encoding.GetEncoding("utf-8");
		
		System.Text.Encoding gb;
		gb = System.Text.Encoding.GetEncoding("gb2312");
		
		byte[] utf = utf8.GetBytes(text);
		utf=System.Text.Encoding.Convert(utf8, gb, utf);
		
		return gb.GetString(utf);
	}

    public void LogCharHexValues()
    {
        string text = "示例"; 
        char[] array = text.ToCharArray(); 
        foreach(char item in array) 
        { 
         // Each char is one UTF-16 code unit, so the value logged is that unit's number in
         // hexadecimal.
         int iValue = System.Convert.ToInt32(item); 
         string hexValue = string.Format("{0:X}", iValue); 
         Debug.LogWarning(string.Format("Hexadecimal value of {0} is {1}", item, hexValue)); 
        } 
    }
}
