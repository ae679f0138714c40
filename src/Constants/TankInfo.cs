/*
 * Serializable data records for tank cards, free-claim entries and task rewards. RandomInfo holds
 * a min/max pair, read from a two-element JSON array with LitJson or given directly.
 */
using UnityEngine;
using LitJson;

namespace Constants {
    /// <summary>
    /// 坦克卡牌表
    /// </summary>
    [System.Serializable]
    public class TankInfo {

        public int id;                              //物品ID

        public string name;                         //物品名称

        public string tankPrefab;                   //坦克预制体

        public double diamonds;                     //花费金钱




        #region 坦克属性
        //坦克属性
        [Header("坦克血量")]
        public int bloodVolume;

        [Header("坦克子弹的伤害")]
        public int tankeHurt;

        [Header("坦克射击速度，帧")]
        public int shootingSpeed;

        [Header("坦克射程")]
        public int shootingDistance;

        [Header("坦克发射炸弹的概率")]
        public float bomb;
        #endregion




    }

    /// <summary>
    /// 随机对象
    /// </summary>
    [System.Serializable]
    public class RandomInfo {

        public double minValue;                     //随机值
        public double maxValue;                     //随机值

        public RandomInfo(string infoStr) {
            try {
                // Expects a JSON array such as [1.5,3]. Element 0 becomes minValue and element 1
                // becomes maxValue, each converted to a string and then parsed with double.Parse.
                JsonData jsonData = JsonMapper.ToObject(infoStr);

                minValue = double.Parse(jsonData[0].ToString());
                maxValue = double.Parse(jsonData[1].ToString());
            } catch (System.Exception e) {
                Debug.LogError(e.Message);
                throw e;
            }
        }

        public RandomInfo(double min, double max) {
            minValue = min;
            maxValue = max;
        }

        /// <summary>
        /// Returns a new instance with the same bounds, so the copy can be changed without touching
        /// the original.
        /// </summary>
        public RandomInfo Clone() {
            return new RandomInfo(minValue, maxValue);
        }
    }

    /// <summary>
    /// 免费领取物品
    /// </summary>
    [System.Serializable]
    public class GratisInfo {

        /// <summary>
        /// day and count form a pair: each GratisInfo gives how many items can be claimed on that
        /// day.
        /// </summary>
        public int day;                             //第几天与下面的数量对应
        public int count;                          //免费领取的数量
    }

    /// <summary>
    /// 任务奖励表
    /// </summary>
    [System.Serializable]
    public class TaskInfo2 {
        public int id;                              //成就ID

        public int needNum;                         //完成所需要的数量

        public string describe;                     //任务描述

        public int diamonds;                        //奖励的钻石

        public int iconId;
    }


}
