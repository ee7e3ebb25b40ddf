/*
 * Reads one text row by position: an integer ID and three strings, Text, Chinese and English,
 * stored as given.
 */
using System.Xml;
public class TEXT : XMLDataBase
{
	public TEXT(XmlAttributeCollection _attributes):base(_attributes)
	{
		ID =  int.Parse(_attributes[0].Value);
		Text =  _attributes[1].Value;
		Chinese =  _attributes[2].Value;
		English =  _attributes[3].Value;
	}

	public int ID {get;set;}
	public string Text {get;set;}
	public string Chinese {get;set;}
	public string English {get;set;}
}
