/*
 * Reads one name row by attribute position: an integer ID followed by the NickName text.
 */
using System.Xml;
public class NAME : XMLDataBase
{
	public NAME(XmlAttributeCollection _attributes):base(_attributes)
	{
		ID =  int.Parse(_attributes[0].Value);
		NickName =  _attributes[1].Value;
	}

	public int ID {get;set;}
	public string NickName {get;set;}
}
