/*
 * Reads one monster row from twelve attributes by position. MonsterDesc stays text, SkinID becomes
 * an int array through the inherited GetIntArray, and the other ten are parsed with int.Parse.
 */
using System.Xml;
public class MONSTER : XMLDataBase
{
	public MONSTER(XmlAttributeCollection _attributes):base(_attributes)
	{
		MonsterID =  int.Parse(_attributes[0].Value);
		// MonsterName is parsed as an int, unlike MonsterDesc next to it, so a literal name in the
		// data throws here.
		MonsterName =  int.Parse(_attributes[1].Value);
		MonsterDesc =  _attributes[2].Value;
		MonsterQuality =  int.Parse(_attributes[3].Value);
		BaseSpeed =  int.Parse(_attributes[4].Value);
		SpeedUp =  int.Parse(_attributes[5].Value);
		SkillID =  int.Parse(_attributes[6].Value);
		MonsterAttrID =  int.Parse(_attributes[7].Value);
		Cartoon =  int.Parse(_attributes[8].Value);
		DefaultSkin =  int.Parse(_attributes[9].Value);
		SkinID =  GetIntArray(_attributes[10].Value);
		Price =  int.Parse(_attributes[11].Value);
	}

	public int MonsterID {get;set;}
	public int MonsterName {get;set;}
	public string MonsterDesc {get;set;}
	public int MonsterQuality {get;set;}
	public int BaseSpeed {get;set;}
	public int SpeedUp {get;set;}
	public int SkillID {get;set;}
	public int MonsterAttrID {get;set;}
	public int Cartoon {get;set;}
	public int DefaultSkin {get;set;}
	public int[] SkinID {get;set;}
	public int Price {get;set;}
}
