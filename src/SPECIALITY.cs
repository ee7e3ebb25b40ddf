/*
 * Builds one speciality row from nine attributes read by position after handing the collection to
 * the base constructor. Eight are parsed as ints and MagicBaseParam as a float.
 */
using System.Globalization;
using System.Xml;
public class SPECIALITY : XMLDataBase
{
	public SPECIALITY(XmlAttributeCollection _attributes):base(_attributes)
	{
		SpecialityID =  int.Parse(_attributes[0].Value);
		SpecialityName =  int.Parse(_attributes[1].Value);
		SpecialityDesc =  int.Parse(_attributes[2].Value);
		MagicID =  int.Parse(_attributes[3].Value);
		// Only this field is a float, read with a decimal point; the other base and growth
		// values are integers.
		MagicBaseParam =  float.Parse(_attributes[4].Value, CultureInfo.InvariantCulture);
		// MagicBaseUp and DurationBaseUp are ints, so a growth value such as "0.5" throws, even
		// though the base param beside them accepts decimals.
		MagicBaseUp =  int.Parse(_attributes[5].Value);
		DurationBaseTime =  int.Parse(_attributes[6].Value);
		DurationBaseUp =  int.Parse(_attributes[7].Value);
		ImmuneRate =  int.Parse(_attributes[8].Value);
	}

	public int SpecialityID {get;set;}
	public int SpecialityName {get;set;}
	public int SpecialityDesc {get;set;}
	public int MagicID {get;set;}
	public float MagicBaseParam {get;set;}
	public int MagicBaseUp {get;set;}
	public int DurationBaseTime {get;set;}
	public int DurationBaseUp {get;set;}
	public int ImmuneRate {get;set;}
}
