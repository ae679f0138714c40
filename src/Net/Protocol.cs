/*
 * Payload classes for HTTP.Send. Requests derive from RequestData and travel under "msgs".
 * Responses derive from ResponseData so a network error can come back in its error field.
 */
using System.Collections.Generic;

namespace Net
{
    #region 基础数据
    public class ResponseData
    {
        public string error;
    }

    public class RequestData
    {

    }
    #endregion

    #region 登录
    public class LoginRequest : RequestData
    {
        /// <summary>
        /// id
        /// </summary>
        public string id;
        /// <summary>
        /// 头像地址
        /// </summary>
        public string avatarUrl;
        /// <summary>
        /// 昵称
        /// </summary>
        public string nickName;
    }

    public class LoginResponse : ResponseData
    {
        /// <summary>
        /// id
        /// </summary>
        public string id;
    }
    #endregion

    #region 排行榜
    public class RankRequest : RequestData
    {
        public string id;
    }

    public class RankResponse : ResponseData
    {
        public List<RankInfo> rankInfos;
        public int selfRankIndex;
    }
    #endregion

    public class Socket : MonoSingleton<Socket>
    {
    }
}
