/*
 * Task table filled from rows whose five columns are id, needNum, describe, diamonds and iconId;
 * GetTaskInfo returns the first entry with a matching id.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 任务配置类
/// </summary>
public class TaskConfig : BaseConfig
{
	//任务信息
	public List<Constants.TaskInfo2> infos;

	internal override void ReSet(List<string> headContents, List<List<string>> data)
	{
		if(infos == null)
		{
			infos = new List<Constants.TaskInfo2>();
		}
		// Cleared first so each ReSet replaces the table instead of appending to it.
		infos.Clear();
		foreach(var info in data)
		{
            Constants.TaskInfo2 temp=new Constants.TaskInfo2
			{
				id=System.Int32.Parse(info[0]),
				needNum=System.Int32.Parse(info[1]),
				describe=info[2],
                diamonds=System.Int32.Parse(info[3]),
                iconId=System.Int32.Parse(info[4]),

			};
			infos.Add(temp);
		}
	}
	public Constants.TaskInfo2 GetTaskInfo(int id)
	{
        // Find returns the default of Constants.TaskInfo2 when no id matches.
        Constants.TaskInfo2 result = infos.Find((item) =>
		{
			return item.id == id;
		});
		return result;
	}
}
