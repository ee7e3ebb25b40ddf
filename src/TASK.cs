/*
 * Parses one task row of nine attributes read by position, all as ints, so even taskname and
 * taskdesc hold numbers. A missing, empty or non-numeric column throws, and no task object is
 * built.
 */
using System.Xml;
public class TASK : XMLDataBase
{
	public TASK(XmlAttributeCollection _attributes):base(_attributes)
	{
		taskid =  int.Parse(_attributes[0].Value);
		taskname =  int.Parse(_attributes[1].Value);
		taskdesc =  int.Parse(_attributes[2].Value);
		tasktype =  int.Parse(_attributes[3].Value);
		conditiontype =  int.Parse(_attributes[4].Value);
		param =  int.Parse(_attributes[5].Value);
		rewardtype =  int.Parse(_attributes[6].Value);
		rewardparam =  int.Parse(_attributes[7].Value);
		jumpui =  int.Parse(_attributes[8].Value);
	}

	public int taskid {get;set;}
	public int taskname {get;set;}
	public int taskdesc {get;set;}
	public int tasktype {get;set;}
	public int conditiontype {get;set;}
	public int param {get;set;}
	public int rewardtype {get;set;}
	public int rewardparam {get;set;}
	public int jumpui {get;set;}
}
