/*
 * Turns one item row of XML attributes into typed properties, read strictly by index from 0 to 21
 * after the base constructor has received the same collection. Twenty-one columns are integers and
 * one is a float. A reordered or shortened attribute list therefore puts values in the wrong
 * properties or throws, and nothing here catches that.
 */
using System.Globalization;
using System.Xml;
public class ITEM : XMLDataBase
{
	public ITEM(XmlAttributeCollection _attributes):base(_attributes)
	{
		// int.Parse accepts surrounding spaces and a leading sign, so " -4 " gives -4, but "4.0"
		// or an empty attribute throws a FormatException.
		ItemID =  int.Parse(_attributes[0].Value);
		ItemName =  int.Parse(_attributes[1].Value);
		ItemDesc =  int.Parse(_attributes[2].Value);
		ItemRadius =  int.Parse(_attributes[3].Value);
		ItemIcon =  int.Parse(_attributes[4].Value);
		ItemIcons =  int.Parse(_attributes[5].Value);
		ItemImage =  int.Parse(_attributes[6].Value);
		SkinImage =  int.Parse(_attributes[7].Value);
		Aim =  int.Parse(_attributes[8].Value);
		EffectScope =  int.Parse(_attributes[9].Value);
		MagicID =  int.Parse(_attributes[10].Value);
		PickupSpecial =  int.Parse(_attributes[11].Value);
		PickupSund =  int.Parse(_attributes[12].Value);
		UseSpecial =  int.Parse(_attributes[13].Value);
		UseSund =  int.Parse(_attributes[14].Value);
		HitSpecial =  int.Parse(_attributes[15].Value);
		HitSound =  int.Parse(_attributes[16].Value);
		BulletSpecial =  int.Parse(_attributes[17].Value);
		HitDelay =  int.Parse(_attributes[18].Value);
		// The only fractional field here, read with a decimal point whatever the culture.
		ShakeTime =  float.Parse(_attributes[19].Value, CultureInfo.InvariantCulture);
		// ShakeIntension stays an int even though ShakeTime before it is a float, so a fractional
		// value here throws.
		ShakeIntension =  int.Parse(_attributes[20].Value);
		Probability =  int.Parse(_attributes[21].Value);
	}

	public int ItemID {get;set;}
	public int ItemName {get;set;}
	public int ItemDesc {get;set;}
	public int ItemRadius {get;set;}
	public int ItemIcon {get;set;}
	public int ItemIcons {get;set;}
	public int ItemImage {get;set;}
	public int SkinImage {get;set;}
	public int Aim {get;set;}
	public int EffectScope {get;set;}
	public int MagicID {get;set;}
	public int PickupSpecial {get;set;}
	public int PickupSund {get;set;}
	public int UseSpecial {get;set;}
	public int UseSund {get;set;}
	public int HitSpecial {get;set;}
	public int HitSound {get;set;}
	public int BulletSpecial {get;set;}
	public int HitDelay {get;set;}
	public float ShakeTime {get;set;}
	public int ShakeIntension {get;set;}
	public int Probability {get;set;}
}
