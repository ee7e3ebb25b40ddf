/*
 * Parses one sign-in row: DayIndex, AwardType, AwardParam and BigAward are read in that order as
 * integers, and non-numeric text in any of them throws.
 */
using System.Xml;
public class SIGNIN : XMLDataBase
{
	public SIGNIN(XmlAttributeCollection _attributes):base(_attributes)
	{
		DayIndex =  int.Parse(_attributes[0].Value);
		AwardType =  int.Parse(_attributes[1].Value);
		AwardParam =  int.Parse(_attributes[2].Value);
		BigAward =  int.Parse(_attributes[3].Value);
	}

	public int DayIndex {get;set;}
	public int AwardType {get;set;}
	public int AwardParam {get;set;}
	public int BigAward {get;set;}
}
