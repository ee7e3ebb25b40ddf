/*
 * Fills one map row from 16 attributes read by position. Nine stay raw strings and six are parsed
 * as ints. OpenPlot is turned into an int array by the inherited GetIntArray, so its format is
 * whatever that base method accepts.
 */
using System.Xml;
public class MAP : XMLDataBase
{
	public MAP(XmlAttributeCollection _attributes):base(_attributes)
	{
		MapID =  int.Parse(_attributes[0].Value);
		MapName =  _attributes[1].Value;
		MapDesc =  _attributes[2].Value;
		Thumbnail =  _attributes[3].Value;
		MapResourceClient =  int.Parse(_attributes[4].Value);
		MapWidth =  int.Parse(_attributes[5].Value);
		MapHeight =  int.Parse(_attributes[6].Value);
		MapSpecial =  _attributes[7].Value;
		MapResourceServer =  _attributes[8].Value;
		BackgroundMusic =  _attributes[9].Value;
		MaxItemCount =  int.Parse(_attributes[10].Value);
		Foods =  _attributes[11].Value;
		OpenPlot =  GetIntArray(_attributes[12].Value);
		ReviveMagicID =  int.Parse(_attributes[13].Value);
		// RefreshItemTime and MapBlockServer are kept as text and get no format check here, so a
		// malformed value passes construction unnoticed.
		RefreshItemTime = _attributes[14].Value;
        MapBlockServer =  _attributes[15].Value;
    }

    public int MapID {get;set;}
	public string MapName {get;set;}
	public string MapDesc {get;set;}
	public string Thumbnail {get;set;}
	public int MapResourceClient {get;set;}
	public int MapWidth {get;set;}
	public int MapHeight {get;set;}
	public string MapSpecial {get;set;}
	public string MapResourceServer {get;set;}
	public string BackgroundMusic {get;set;}
	public int MaxItemCount {get;set;}
	public string Foods {get;set;}
	public int[] OpenPlot {get;set;}
	public int ReviveMagicID {get;set;}
	public string RefreshItemTime {get;set;}
	public string MapBlockServer { get; set; }

}
