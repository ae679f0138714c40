/*
 * Serializable skill state that groups the skill camera, an in-progress flag and the effect
 * object.
 */
using System;
using UnityEngine;

//技能
[Serializable]
public class SkillInfo
{
    [Header("技能摄像机")]
    public GameObject skillCamera;//技能摄像机
    [Header("是否正在释放技能")]
    public bool skillBool = false;//技能状态
    [Header("技能特效")]
    public GameObject skillObj;//技能特效

}
