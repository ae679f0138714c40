/*
 * Fixed Unity layer numbers, from 8 to 20, for each object kind. They are public mutable statics,
 * so a runtime assignment changes them for every reader. The Header attributes on static fields
 * show nothing in the Inspector.
 */
using UnityEngine;

public class ObjLayerId 
{
    public static int PostProcessing = 8;
    public static int NoShow = 9;
    public static int Bullet = 10;
    public static int Item = 11;
    [Header("障碍物不能打动的")] public static int Item1 = 12;
    [Header("障碍物打到往前走")] public static int Item3 = 13;
    [Header("炸弹")] public static int Item4 = 14;

    public static int Item0 = 20;
    public static int Item6 = 15;
    public static int Item7 = 16;
    public static int Item8 = 17;
    public static int Item10 = 18;
    public static int Item11 = 19;
}
