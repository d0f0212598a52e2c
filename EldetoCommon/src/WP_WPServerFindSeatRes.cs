/*
 * Decodes the find-seat reply as two single bytes: the table number, then the seat number.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 找座位返回 WP_MSG_ID_HALL_FINDSEAT_RES: 桌号和座位号(从1开始, 0为没有座位)
    /// </summary>
    [Serializable]
    public class WP_WPServerFindSeatRes : BasePacker
    {
        public const int _SIZE = 2;
        public byte byRoomID;
        public byte byRoomStation;

        protected override void unpackMsgBody()
        {
            unpackField(out byRoomID);
            unpackField(out byRoomStation);
        }

        public override string ToString()
        {
            // Both values print as raw numbers, for example "3, 0".
            return string.Format("{0}: {1}, {2}", base.ToString(), byRoomID, byRoomStation);
        }
    }
}
