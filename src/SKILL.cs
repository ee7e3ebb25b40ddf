/*
 * Builds one skill row from 15 attributes read by position: two text columns, MagicID as an int
 * array from the inherited GetIntArray, and twelve integers parsed with int.Parse.
 */
using System.Xml;
public class SKILL : XMLDataBase
{
	public SKILL(XmlAttributeCollection _attributes):base(_attributes)
	{
		SkillID =  int.Parse(_attributes[0].Value);
		SkillNassme =  _attributes[1].Value;
		SkillDesc =  _attributes[2].Value;
		SkillIcon =  int.Parse(_attributes[3].Value);
		CD =  int.Parse(_attributes[4].Value);
		Aim =  int.Parse(_attributes[5].Value);
		EffectScope =  int.Parse(_attributes[6].Value);
		// Index 7 is the only array column, and every later index depends on it staying in place.
		MagicID =  GetIntArray(_attributes[7].Value);
		MotorSpecial =  int.Parse(_attributes[8].Value);
		MotorSound =  int.Parse(_attributes[9].Value);
		HitSpecial =  int.Parse(_attributes[10].Value);
		HitSound =  int.Parse(_attributes[11].Value);
		HitDelay =  int.Parse(_attributes[12].Value);
		// ShakeTime here is an int, whereas ITEM reads its ShakeTime as a float, so a fractional
		// value in this table throws.
		ShakeTime =  int.Parse(_attributes[13].Value);
		ShakeIntension =  int.Parse(_attributes[14].Value);
	}

	public int SkillID {get;set;}
	public string SkillNassme {get;set;}
	public string SkillDesc {get;set;}
	public int SkillIcon {get;set;}
	public int CD {get;set;}
	public int Aim {get;set;}
	public int EffectScope {get;set;}
	public int[] MagicID {get;set;}
	public int MotorSpecial {get;set;}
	public int MotorSound {get;set;}
	public int HitSpecial {get;set;}
	public int HitSound {get;set;}
	public int HitDelay {get;set;}
	public int ShakeTime {get;set;}
	public int ShakeIntension {get;set;}
}
