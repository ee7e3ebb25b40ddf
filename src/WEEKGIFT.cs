/*
 * Parses one weekly gift row: GiftID, RankBegin, RankEnd and Dimond are read in that order as
 * integers, and a missing or non-numeric column throws.
 */
using System.Xml;
public class WEEKGIFT : XMLDataBase
{
	public WEEKGIFT(XmlAttributeCollection _attributes):base(_attributes)
	{
		GiftID =  int.Parse(_attributes[0].Value);
		RankBegin =  int.Parse(_attributes[1].Value);
		RankEnd =  int.Parse(_attributes[2].Value);
		Dimond =  int.Parse(_attributes[3].Value);
	}

	public int GiftID {get;set;}
	public int RankBegin {get;set;}
	public int RankEnd {get;set;}
	public int Dimond {get;set;}
}
