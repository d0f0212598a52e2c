/*
 * Reads one game server's id and online user count, two ints in that order, as a fixed eight-byte
 * list element.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 单个游戏服务器的在线人数
    /// </summary>
    [Serializable]
    public class GS_NUM_NODE : BasePacker, ISelfSize
    {
        public const int _SIZE = 8;  // = sizeof(int)*2

        public int iServerID;   // 游戏服务器ID
        public int iUserNum;    // 在线人数

        protected override void unpackMsgBody()
        {
            unpackField(out iServerID);
            unpackField(out iUserNum);
        }

        /// <summary>
        /// The constant size lets ItemsHelper step exactly 8 bytes per node.
        /// </summary>
        public int GetSize() { return _SIZE; }

        public override string ToString()
        {
            return string.Format("{0}: serverId={1}, userNum={2}", base.ToString(), iServerID, iUserNum);
        }
    }
}
