namespace Net
{
    /// <summary>
    /// Calls the server accepts, sent in the "rpc" field of every HTTP request.
    /// </summary>
    public enum RPC
    {
        /// <summary>
        /// 打开小程序
        /// </summary>
        Login,
        /// <summary>
        /// 获取排行榜
        /// </summary>
        GetRank
    }
}
