using System;

namespace Net
{
    /// <summary>
    /// Calls the server accepts, sent in the "rpc" field of every HTTP request.
    /// </summary>
    [Serializable]
    public enum RPC
    {
        /// <summary>
        /// 打开小程序
        /// </summary>
        Login,
        /// <summary>
        /// 获取排行榜
        /// </summary>
        GetRank,
        /// <summary>
        /// Fixed at 201 so the id is preserved across builds.
        /// </summary>
        RPCLogin = 201,
    }
}
