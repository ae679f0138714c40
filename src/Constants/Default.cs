namespace Constants
{
    /// <summary>
    /// Fixed game values.
    /// </summary>
    public static class Default
    {
        public const float Second30Time = 30;
        public const float Second60Time = 60;
        public const float Second150Time = 150;
        public const float Second1800Time = 1800;

        /// <summary>
        /// Boss id and skin by levelId; BaseBoss clamps to the last entry.
        /// </summary>
        public static readonly int[] BossId = { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
        public static readonly Enums.BossSkinType[] BossSkin =
        {
            Enums.BossSkinType.CiWei, Enums.BossSkinType.HongLong, Enums.BossSkinType.HongYing,
            Enums.BossSkinType.SheLong, Enums.BossSkinType.TouKui, Enums.BossSkinType.HeiLong,
            Enums.BossSkinType.YanZi, Enums.BossSkinType.MaDi, Enums.BossSkinType.UFO
        };
    }
}
