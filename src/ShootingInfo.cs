/*
 * Serializable shooting settings: the bullet spawn point, a shooting flag that other behaviours
 * read, and the spawn interval.
 */
using System;
using UnityEngine;

//射击
[Serializable]
public class ShootingInfo
{
    [Header("子弹生成的节点")]
    public Transform bulletPoint;//子弹发射点 
    [Header("是否射击")]
    public bool shooting = false;//是否射击
    [Header("子弹生成的频率")]
    public int time = 5;//子弹生成的间隔

}
