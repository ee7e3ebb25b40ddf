/*
 * Reads one trade row from six attributes by position. TradeName stays text, and the other five,
 * including Diamond, Base, Give and RMB, are parsed as ints, so fractional prices throw.
 */
using System.Xml;
public class TRADE : XMLDataBase
{
	public TRADE(XmlAttributeCollection _attributes):base(_attributes)
	{
		TradeID =  int.Parse(_attributes[0].Value);
		TradeName =  _attributes[1].Value;
		Diamond =  int.Parse(_attributes[2].Value);
		Base =  int.Parse(_attributes[3].Value);
		Give =  int.Parse(_attributes[4].Value);
		RMB =  int.Parse(_attributes[5].Value);
	}

	public int TradeID {get;set;}
	public string TradeName {get;set;}
	public int Diamond {get;set;}
	public int Base {get;set;}
	public int Give {get;set;}
	public int RMB {get;set;}
}
