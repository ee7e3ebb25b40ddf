/*
 * Reads one initial-setup row from five attributes by position: InitCardID at index 1 stays a
 * string, and the other four are parsed with int.Parse, which throws on non-numeric text.
 */
using System.Xml;
public class INIT : XMLDataBase
{
	public INIT(XmlAttributeCollection _attributes):base(_attributes)
	{
		InitID =  int.Parse(_attributes[0].Value);
		InitCardID =  _attributes[1].Value;
		Diamond =  int.Parse(_attributes[2].Value);
		BattleCardID =  int.Parse(_attributes[3].Value);
		InitialWeight =  int.Parse(_attributes[4].Value);
	}

	public int InitID {get;set;}
	public string InitCardID {get;set;}
	public int Diamond {get;set;}
	public int BattleCardID {get;set;}
	public int InitialWeight {get;set;}
}
