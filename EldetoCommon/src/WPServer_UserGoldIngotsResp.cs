/*
 * Decodes one 4-byte signed count of the user's gold ingots and prints it after the base
 * description.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 用户元宝数回应 WP_MSG_ID_USER_GOLDINGOTS_RESP
    /// </summary>
    [Serializable]
    public class WPServer_UserGoldIngotsResp : BasePacker
    {
        public const Int32 _SIZE = 4; //4

        public Int32 iGoldIngots;   // 元宝数

        protected override void unpackMsgBody()
        {
            unpackField(out iGoldIngots);
        }

        public override string ToString()
        {
            return string.Format("{0}: goldIngots={1}", base.ToString(), iGoldIngots);
        }
    }
}
