/*
 * Turns one reward row of seven attributes, read by position, into five integer and two float
 * properties.
 */
using System.Globalization;
using System.Xml;
public class REWARD : XMLDataBase
{
	public REWARD(XmlAttributeCollection _attributes):base(_attributes)
	{
		RankID =  int.Parse(_attributes[0].Value);
		Honor =  int.Parse(_attributes[1].Value);
		KillStreaks =  int.Parse(_attributes[2].Value);
		KillAdd =  int.Parse(_attributes[3].Value);
		DeadSub =  int.Parse(_attributes[4].Value);
		// FoodAdd and ItemAdd are floats with a decimal point; the other fields are integers.
		FoodAdd =  float.Parse(_attributes[5].Value, CultureInfo.InvariantCulture);
		ItemAdd =  float.Parse(_attributes[6].Value, CultureInfo.InvariantCulture);
	}

	public int RankID {get;set;}
	public int Honor {get;set;}
	public int KillStreaks {get;set;}
	public int KillAdd {get;set;}
	public int DeadSub {get;set;}
	public float FoodAdd {get;set;}
	public float ItemAdd {get;set;}
}
