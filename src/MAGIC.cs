/*
 * Builds one magic row from eight attributes read by position, keeping the name and description as
 * text and parsing the rest.
 */
using System;
using System.Globalization;
using System.Xml;
public class MAGIC : XMLDataBase
{
	public MAGIC(XmlAttributeCollection _attributes):base(_attributes)
	{
		MagicID =  int.Parse(_attributes[0].Value);
		MagicName =  _attributes[1].Value;
		MagicDesc =  _attributes[2].Value;
		// The flag is stored as a number and turned into a bool: "0" gives false and any other
		// integer, such as "1" or "-2", gives true. The text "true" itself fails int.Parse.
		Right =  Convert.ToBoolean(int.Parse(_attributes[3].Value));
		BuffID =  int.Parse(_attributes[4].Value);
		// Read with a decimal point whatever the culture, as in the other tables.
		BuffParam =  float.Parse(_attributes[5].Value, CultureInfo.InvariantCulture);
		DurationTime =  int.Parse(_attributes[6].Value);
		DurationSpecial =  int.Parse(_attributes[7].Value);
	}

	public int MagicID {get;set;}
	public string MagicName {get;set;}
	public string MagicDesc {get;set;}
	public bool Right {get;set;}
	public int BuffID {get;set;}
	public float BuffParam {get;set;}
	public int DurationTime {get;set;}
	public int DurationSpecial {get;set;}
}
