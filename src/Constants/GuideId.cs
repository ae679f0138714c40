/*
 * Serializable enum of guide step ids, where None is zero and so the default value.
 */
using System;

namespace Constants
{
    [Serializable]
    public enum GuideId
    {
        None,
        BuyTankBtn,//购买
        SynthesisTank,
        StartBtn//开始
    }
}
