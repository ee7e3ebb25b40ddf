/*
 * Parses one market row of three integer attributes read by position; any non-numeric value makes
 * construction throw.
 */
using System.Xml;
public class MARKET : XMLDataBase
{
	public MARKET(XmlAttributeCollection _attributes):base(_attributes)
	{
		MarketID =  int.Parse(_attributes[0].Value);
		EggID =  int.Parse(_attributes[1].Value);
		Price =  int.Parse(_attributes[2].Value);
	}

	public int MarketID {get;set;}
	public int EggID {get;set;}
	public int Price {get;set;}
}
