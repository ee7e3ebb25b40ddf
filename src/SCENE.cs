/*
 * Reads one scene row from ten attributes by position. All are parsed as ints except Maps, which
 * the inherited GetIntArray turns into an int array.
 */
using System.Xml;
public class SCENE : XMLDataBase
{
	public SCENE(XmlAttributeCollection _attributes):base(_attributes)
	{
		SceneID =  int.Parse(_attributes[0].Value);
		// SceneName and SceneDesc are stored as ints, so the data must hold numbers in these
		// columns, not text.
		SceneName =  int.Parse(_attributes[1].Value);
		SceneDesc =  int.Parse(_attributes[2].Value);
		MaxPlayer =  int.Parse(_attributes[3].Value);
		MatchTime =  int.Parse(_attributes[4].Value);
		Maps =  GetIntArray(_attributes[5].Value);
		match_type =  int.Parse(_attributes[6].Value);
		forbid_time =  int.Parse(_attributes[7].Value);
		camp_count =  int.Parse(_attributes[8].Value);
		Victory =  int.Parse(_attributes[9].Value);
	}

	public int SceneID {get;set;}
	public int SceneName {get;set;}
	public int SceneDesc {get;set;}
	public int MaxPlayer {get;set;}
	public int MatchTime {get;set;}
	public int[] Maps {get;set;}
	public int match_type {get;set;}
	public int forbid_time {get;set;}
	public int camp_count {get;set;}
	public int Victory {get;set;}
}
