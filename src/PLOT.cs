/*
 * Builds one plot row from 18 attributes read by position after the base constructor has taken
 * them. PlotName and PlotDesc stay text, and MagicID becomes an int array through the inherited
 * GetIntArray. The other fifteen columns are parsed as ints, so fractional timings or sizes throw
 * an exception.
 */
using System.Xml;
public class PLOT : XMLDataBase
{
	public PLOT(XmlAttributeCollection _attributes):base(_attributes)
	{
		PlotID =  int.Parse(_attributes[0].Value);
		PlotName =  _attributes[1].Value;
		PlotDesc =  _attributes[2].Value;
		MaxCount =  int.Parse(_attributes[3].Value);
		RefreshInterval =  int.Parse(_attributes[4].Value);
		PlotExpression =  int.Parse(_attributes[5].Value);
		TriggerInterval =  int.Parse(_attributes[6].Value);
		TriggerExpression =  int.Parse(_attributes[7].Value);
		TriggerDelay =  int.Parse(_attributes[8].Value);
		TriggerCount =  int.Parse(_attributes[9].Value);
		EffectTimes =  int.Parse(_attributes[10].Value);
		EffectDelay =  int.Parse(_attributes[11].Value);
		// Index 12 is the one array column; moving it shifts every later integer read.
		MagicID =  GetIntArray(_attributes[12].Value);
		PlotWidthRadius =  int.Parse(_attributes[13].Value);
		PlotHeightRadius =  int.Parse(_attributes[14].Value);
		PlotPoisonParticle =  int.Parse(_attributes[15].Value);
		// TriggerShakeTime is an int, unlike the float ShakeTime read by ITEM, so "0.3" throws
		// here.
		TriggerShakeTime =  int.Parse(_attributes[16].Value);
		TriggerShakeIntensity =  int.Parse(_attributes[17].Value);
	}

	public int PlotID {get;set;}
	public string PlotName {get;set;}
	public string PlotDesc {get;set;}
	public int MaxCount {get;set;}
	public int RefreshInterval {get;set;}
	public int PlotExpression {get;set;}
	public int TriggerInterval {get;set;}
	public int TriggerExpression {get;set;}
	public int TriggerDelay {get;set;}
	public int TriggerCount {get;set;}
	public int EffectTimes {get;set;}
	public int EffectDelay {get;set;}
	public int[] MagicID {get;set;}
	public int PlotWidthRadius {get;set;}
	public int PlotHeightRadius {get;set;}
	public int PlotPoisonParticle {get;set;}
	public int TriggerShakeTime {get;set;}
	public int TriggerShakeIntensity {get;set;}
}
