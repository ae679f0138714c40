/*
 * Tank table filled from rows read by position. Columns 0 to 8 become id, name, prefab, diamonds,
 * blood volume, hurt, shooting speed, shooting distance and bomb, the last parsed as a float.
 * GetTankInfo returns the first entry with a matching id.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 坦克配置类
/// </summary>
public class TankConfig : BaseConfig
{
	//坦克信息
	public List<Constants.TankInfo> infos;

	internal override void ReSet(List<string> headContents, List<List<string>> data)
	{
		if(infos == null)
		{
			infos = new List<Constants.TankInfo>();
		}
		infos.Clear();
		foreach(var info in data)
		{
			// A malformed number throws, leaving infos holding only the rows parsed before it.
			Constants.TankInfo temp=new Constants.TankInfo
			{
				id=System.Int32.Parse(info[0]),
				name=info[1],
                tankPrefab=info[2],
                diamonds=System.Int32.Parse(info[3]),
                bloodVolume=System.Int32.Parse(info[4]),
				tankeHurt=System.Int32.Parse(info[5]),
				shootingSpeed=System.Int32.Parse(info[6]),
				shootingDistance=System.Int32.Parse(info[7]),
				bomb=System.Single.Parse(info[8])
			};
			infos.Add(temp);
		}
	}
	public Constants.TankInfo GetTankInfo(int id)
	{
		// Find returns the default of Constants.TankInfo when no id matches.
		var result = infos.Find((item) =>
		{
			return item.id == id;
		});
		return result;
	}
}
