/*
 * Reads one backpack item: item ID, count, state and expiry time, each a 4-byte int. GetSize
 * reports the constant 16 bytes for stepping through a list.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 玩家背包中的一种道具(WPServer_UserItemResp 的元素)
    /// </summary>
    [Serializable]
    public class UserItemUnit : BasePacker, ISelfSize
    {
        /// <summary>
        /// 16 is four ints, read in the order they are declared below.
        /// </summary>
        public const int _SIZE = 16;

        public int iItemID;         // 道具ID
        public int iItemNum;        // 数量
        /// <summary>
        /// 0 means unused; any other value means in use, with time counting toward iExpireTime.
        /// </summary>
        public int iSta;            // 状态: 0 未使用, 否则使用中(计时)
        public int iExpireTime;     // 到期时间(服务器秒)

        protected override void unpackMsgBody()
        {
            unpackField(out iItemID);
            unpackField(out iItemNum);
            unpackField(out iSta);
            unpackField(out iExpireTime);
        }

        /// <summary>
        /// Fixed size, so the next item always starts 16 bytes later.
        /// </summary>
        public int GetSize() { return _SIZE; }

        public override string ToString()
        {
            return string.Format("{0}: id={1}, num={2}, sta={3}, expire={4}", base.ToString(), iItemID, iItemNum, iSta, iExpireTime);
        }
    }
}
