/*
 * Reads one active item effect: an effect ID and an expiry in server seconds, where 0 means no
 * limit. GetSize reports the constant 8 bytes.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 玩家身上生效的一种道具效果(WPServer_UserEffectList 的元素)
    /// </summary>
    [Serializable]
    public class UserEffectUnit : BasePacker, ISelfSize
    {
        /// <summary>
        /// 8 is the two 4-byte ints, read in declaration order.
        /// </summary>
        public const int _SIZE = 8;

        public int iEffectID;       // 效果ID
        public int iExpireTime;     // 到期时间(服务器秒), 0 为不限

        protected override void unpackMsgBody()
        {
            unpackField(out iEffectID);
            unpackField(out iExpireTime);
        }

        /// <summary>
        /// Fixed size, so a list of effects can be walked in 8-byte steps.
        /// </summary>
        public int GetSize() { return _SIZE; }

        public override string ToString()
        {
            return string.Format("{0}: effect={1}, expire={2}", base.ToString(), iEffectID, iExpireTime);
        }
    }
}
