/*
 * Hall sub-message numbers as aliases of WpMsgs constants, so the two sets stay equal by
 * construction.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 大厅(MainC2S.MSG_HALL)的子消息号, 同 WpMsgs
    /// </summary>
    public class Hall
    {
        public const byte HALL_YOUR_GAMEDATA = WpMsgs.WP_MSG_ID_HALL_YOURGAMEDATA22;
        public const byte HALL_COMMONINFO_RES = WpMsgs.WP_MSG_ID_USER_COMMONINFO_RES;
        public const byte HALL_PROPERTYEX = WpMsgs.WP_MSG_ID_HALL_PORPERTYEX;
    }
}
