/*
 * Defines a second message set, 0x08, whose three rank ids start again at 0x01 and overlap the
 * values of the main set.
 */
namespace Eldeto.Common
{
    public class WpMsgs2 : BasePacker
    {
        #region GameMsgTypes
        public const byte WPS_SERVER_MSG2 = 0x08;		///in-server msg

        public const byte WP_MSG_ID_RANK_REQ = 0x01;
        public const byte WP_MSG_ID_RANK_TREASURE_RESP = 0x02;
        public const byte WP_MSG_ID_RANK_GRADE_RESP = 0x03;
        #endregion
    }
}
