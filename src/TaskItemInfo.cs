/*
 * Plain data holder for one task's flags, texts, condition, progress and reward values, with no
 * behaviour of its own.
 */
using UnityEngine;

public class TaskItemInfo
{
    public int taskId;
    public eTaskFlagType taskFlag;
    public eTaskType taskType;
    public string taskname;
    public string taskdesc;
    public int conditiontype;
    public int param;
    public int rate;
    public int rewardtype;
    public int rewardparam;
    public int jumpui;
}
