/*
 * Serializable settings groups for obstacle kinds, edited in the Inspector as fields of other
 * components. They cover back-and-forth movers, forward pushers with health, bombs, speed strips,
 * sliding items, animated doors, fans, falling spikes and a hammer. Fields whose headers say to
 * leave them alone hold flags, ±1 signs or references rather than tuning values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Pingpong
{
    [Header("运动的物体")] public GameObject obj;
    [Header("运动，配置数据的时候，不用管")] public bool moveBool;
    [Header("触发距离")] public float distance = 20f;
    /// <summary>
    /// speed may be negative to reverse direction, and index carries a separate ±1 sign.
    /// </summary>
    [Header("往返运动的速度(分正负)")] public float speed = 2f;
    [Header("左右来回运动的距离")] public float dis = 2.5f;
    [Header("正负（配数值的时候不用管这个值）")] public int index = 1;
}

[System.Serializable]
public class MoveFront
{
    [Header("运动的物体")] public GameObject obj;
    [Header("运动")] public bool moveBool;
    [Header("方块条")] public GameObject cube;
    [Header("向前运动的速度")] public float speed = 0.1f;
    [Header("向前运动的距离")] public float disMove = 1f;
    /// <summary>
    /// Integer health. It defaults to 15 here and to 8 for bombs.
    /// </summary>
    [Header("血量")] public int bloodVolume = 15;
}

[System.Serializable]
public class BombOnfo
{
    [Header("物体")] public GameObject obj;
    [Header("爆炸特效")] public GameObject TNTEffects;
    [Header("血量")] public int bloodVolume = 8;

    /// <summary>
    /// Force, radius and upward lift together describe the explosion, with defaults 50, 6 and 2.
    /// </summary>
    [Header("爆炸的力")] public float power = 50.0f;

    [Header("爆炸范围")] public float radius = 6.0f;

    [Header("爆炸的上升力")] public float upforce = 2.0f;
}

[System.Serializable]
public class AddSpeedInfo
{
    [Header("加速带模型")] public GameObject obj;
    [Header("加速带材质")] public Material material;
    /// <summary>
    /// The duration is counted in frames even though it is a float. 90 frames is 1.5 s at 60 fps.
    /// </summary>
    [Header("加速持续时间-帧")] public float addTime = 90;
    [Header("转动的速度")] public float speedRotate = 0.4f;
}

[System.Serializable]
public class Item8Info
{
    public GameObject obj;
    [Header("运动，配置数据的时候，不用管")] public bool moveBool;
    public Transform item;
    [Header("来回运动的速度")] public float speed = 5f;
    [Header("来回运动的距离")] public float moveDistance = 10f;
    /// <summary>
    /// The trigger distance defaults to 40, twice Pingpong's 20.
    /// </summary>
    [Header("触发距离")] public float triggerDistance = 40f;
    [Header("正负（配数值的时候不用管这个值）")] public int index = 1;
}

[System.Serializable]
public class Item11Info
{
    public GameObject obj;
    [Header("运动，配置数据的时候，不用管")] public bool moveBool;
    [Header("运动的速度")] public float speed = 0.1f;
    [Header("运动的距离")] public float moveDistance = 10f;
    [Header("触发距离")] public float triggerDistance = 40f;
    [Header("正负（配数值的时候不用管这个值）")] public int index = 1;
}

[System.Serializable]
public class Item14Info
{
    [Header("触发播放动画")]
    public bool playAnim;
    [Header("动画")]
    public Animation anim;
    [Header("特效")]
    public GameObject teXiao;
    [Header("两扇门")]
    public List<Transform> objList;
    [Header("触发距离")] public float triggerDistance = 40f;
}

[System.Serializable]
public class Item33RotateInfo
{
    [Header("拉伸该物体配置长短大小")]
    public Transform scaleObj;

    [Header("配数值时候不用管")]
    public Transform rotateObj;

    [Header("配数值时候不用管")]
    public List<GameObject> fengShanYeList;

    [Header("配数值时候不用管")]
    public Vector3 scaleV3;

    [Header("配数值时候不用管")]
    public Vector3 positionV3;

    [Header("旋转速度.分正负")]
    public float rotateSpeed = 5f;

    /// <summary>
    /// The number of fengShanYeList blades shown, default 1.
    /// </summary>
    [Header("显示几个风扇叶")]
    public int num = 1;
}

[System.Serializable]
public class LingZhuiInfo
{
    [Header("每个凌锥的物体")]
    public List<Transform> lingZhuiList;

    [Header("掉落动画，配置时候不用管")]
    public Animation anim;

    [Header("阴影, 配置时候不用管")]
    public Transform yingzi;

    [Header("掉落触发距离")]
    public float dowmDis = 20F;
    /// <summary>
    /// Spikes may fall by default.
    /// </summary>
    [Header("凌锥是否可以掉下来,配置时候不用管")]
    public bool lingZhuiDown = true;
}

[System.Serializable]
public class ItemDaChuiInfo
{
    [Header("大锤")]
    public Transform daChuiObj;

    [Header("大锤动画")]
    public Animation daChuiAnim;

    [Header("产生特效的点，配置时候不用管")]
    public Transform smokePoint;

    [Header("升起触发距离")]
    public float dowmDis = 20F;
    [Header("上升，配置时候不用管")]
    public bool up = true;
    /// <summary>
    /// How many frames the hammer stays still, default 1.
    /// </summary>
    [Header("频率，停留的帧数")]
    public int stopFrame = 1;
}
