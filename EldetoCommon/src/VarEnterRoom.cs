namespace Eldeto.Common
{
    /// <summary>
    /// 进入房间任务的变量
    /// </summary>
    public struct VarEnterRoom
    {
        /// <summary>
        /// A struct, so each holder gets its own copy, and a change made to one copy is not seen by
        /// another.
        /// </summary>
        public bool bConnectNext;       // 本房间不成, 连接下一个
        public bool isCutUserReturnII;  // 断线重回游戏中
    }
}
