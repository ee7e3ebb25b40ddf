using System.Xml;
/// <summary>
/// Reward row keyed by rank.
/// </summary>
public class REWARD : XMLDataBase
{
	public REWARD(XmlAttributeCollection _attributes):base(_attributes)
	{
		RankID =  int.Parse(_attributes[0].Value);
		Honor =  int.Parse(_attributes[1].Value);
		KillStreaks =  int.Parse(_attributes[2].Value);
		KillAdd =  int.Parse(_attributes[3].Value);
		DeadSub =  int.Parse(_attributes[4].Value);
		// FoodAdd and ItemAdd are culture-sensitive floats; the other fields are integers.
		FoodAdd =  float.Parse(_attributes[5].Value);
		ItemAdd =  float.Parse(_attributes[6].Value);
	}

	public int RankID {get;set;}
	public int Honor {get;set;}
	public int KillStreaks {get;set;}
	public int KillAdd {get;set;}
	public int DeadSub {get;set;}
	public float FoodAdd {get;set;}
	public float ItemAdd {get;set;}
}
