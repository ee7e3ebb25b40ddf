/*
 * Builds one grade row from an XML element's attributes: the base constructor gets the whole
 * collection first, then each of 22 attributes is read by position into a property. Every column
 * is parsed as an int except dan_reward, which stays text. All the properties are settable, so
 * their values can be changed after construction.
 */
using System.Xml;
public class GRADE : XMLDataBase
{
	public GRADE(XmlAttributeCollection _attributes):base(_attributes)
	{
		// Columns are taken by index, not by attribute name, so the XML must list them in exactly
		// this order. A row with fewer than 22 attributes throws at the first missing index, and
		// int.Parse throws on empty, decimal or non-numeric text such as "3.5".
		dan_lv =  int.Parse(_attributes[0].Value);
		dan_name =  int.Parse(_attributes[1].Value);
		need_star =  int.Parse(_attributes[2].Value);
		all_star =  int.Parse(_attributes[3].Value);
		dan_icon =  int.Parse(_attributes[4].Value);
		dan_color =  int.Parse(_attributes[5].Value);
		dan_num =  int.Parse(_attributes[6].Value);
		dan_hig =  int.Parse(_attributes[7].Value);
		melee_one_star_condition =  int.Parse(_attributes[8].Value);
		melee_two_star_condition =  int.Parse(_attributes[9].Value);
		melee_subtract_star_conditon =  int.Parse(_attributes[10].Value);
		team_one_star_condition =  int.Parse(_attributes[11].Value);
		team_two_star_condition =  int.Parse(_attributes[12].Value);
		team_subtract_star_conditon =  int.Parse(_attributes[13].Value);
		melee_one_star_condition_instruction =  int.Parse(_attributes[14].Value);
		melee_two_star_condition_instruction =  int.Parse(_attributes[15].Value);
		melee_subtract_star_conditon_instruction =  int.Parse(_attributes[16].Value);
		team_one_star_condition_instruction =  int.Parse(_attributes[17].Value);
		team_two_star_condition_instruction =  int.Parse(_attributes[18].Value);
		team_subtract_star_conditon_instruction =  int.Parse(_attributes[19].Value);
		// Index 20 is the only column that is not parsed, so its text reaches dan_reward
		// unchanged, in whatever format the data uses.
		dan_reward =  _attributes[20].Value;
		// reset_star comes after dan_reward, so inserting a column anywhere before it shifts every
		// later index.
		reset_star =  int.Parse(_attributes[21].Value);
	}

	public int dan_lv {get;set;}
	public int dan_name {get;set;}
	public int need_star {get;set;}
	public int all_star {get;set;}
	public int dan_icon {get;set;}
	public int dan_color {get;set;}
	public int dan_num {get;set;}
	public int dan_hig {get;set;}
	public int melee_one_star_condition {get;set;}
	public int melee_two_star_condition {get;set;}
	public int melee_subtract_star_conditon {get;set;}
	public int team_one_star_condition {get;set;}
	public int team_two_star_condition {get;set;}
	public int team_subtract_star_conditon {get;set;}
	public int melee_one_star_condition_instruction {get;set;}
	public int melee_two_star_condition_instruction {get;set;}
	public int melee_subtract_star_conditon_instruction {get;set;}
	public int team_one_star_condition_instruction {get;set;}
	public int team_two_star_condition_instruction {get;set;}
	public int team_subtract_star_conditon_instruction {get;set;}
	public string dan_reward {get;set;}
	public int reset_star {get;set;}
}
