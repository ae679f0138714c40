/*
 * Serializable records: a sound's id and type with its clip, and one ranking row whose score is
 * kept as text.
 */
using System;
using Enums;
using UnityEngine;

[System.Serializable]
public class SoundInfo
{
	public Enums.SoundId id;			//编号
	public Enums.SoundType type;		//类型
	public AudioClip clip;
}

[System.Serializable]
public class RankInfo
{
	public int rankIndex;
	public string id;
	public string nickName;
	public string avatarUrl;
	public string score;
}
