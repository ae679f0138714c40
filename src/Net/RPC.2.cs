using System;

namespace Net {
    [Serializable]
    public enum RPC {
        /// <summary>
        /// Fixed at 201 so the id is preserved across builds.
        /// </summary>
        RPCLogin = 201,
    }
}
