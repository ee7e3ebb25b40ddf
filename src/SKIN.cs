/*
 * Reads one skin row from nine attributes by position and parses every one with int.Parse,
 * SkinName and SkinDesc included, so the data must hold numbers in all columns.
 */
using System.Xml;
public class SKIN : XMLDataBase
{
	public SKIN(XmlAttributeCollection _attributes):base(_attributes)
	{
		SkinID =  int.Parse(_attributes[0].Value);
		SkinName =  int.Parse(_attributes[1].Value);
		SkinDesc =  int.Parse(_attributes[2].Value);
		SkinQuality =  int.Parse(_attributes[3].Value);
		SkinIcon =  int.Parse(_attributes[4].Value);
		SkinResouce =  int.Parse(_attributes[5].Value);
		Standby =  int.Parse(_attributes[6].Value);
		SkinPrice =  int.Parse(_attributes[7].Value);
		// CardID is the last column, at index 8; any attributes after it are ignored.
		CardID =  int.Parse(_attributes[8].Value);
	}

	public int SkinID {get;set;}
	public int SkinName {get;set;}
	public int SkinDesc {get;set;}
	public int SkinQuality {get;set;}
	public int SkinIcon {get;set;}
	public int SkinResouce {get;set;}
	public int Standby {get;set;}
	public int SkinPrice {get;set;}
	public int CardID {get;set;}
}
