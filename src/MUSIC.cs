/*
 * Parses one music row: an integer id at index 0, then name and remarks kept as attribute text.
 */
using System.Xml;
public class MUSIC : XMLDataBase
{
	public MUSIC(XmlAttributeCollection _attributes):base(_attributes)
	{
		id =  int.Parse(_attributes[0].Value);
		name =  _attributes[1].Value;
		remarks =  _attributes[2].Value;
	}

	public int id {get;set;}
	public string name {get;set;}
	public string remarks {get;set;}
}
