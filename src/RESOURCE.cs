/*
 * Reads one resource row: an integer ID, then Desc and resource taken as unparsed attribute text.
 */
using System.Xml;
public class RESOURCE : XMLDataBase
{
	public RESOURCE(XmlAttributeCollection _attributes):base(_attributes)
	{
		ID =  int.Parse(_attributes[0].Value);
		Desc =  _attributes[1].Value;
		resource =  _attributes[2].Value;
	}

	public int ID {get;set;}
	public string Desc {get;set;}
	public string resource {get;set;}
}
