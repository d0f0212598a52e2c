/*
 * Builds the VIP nickname change request: user ID, a 49-byte UTF-8 nickname and an option value,
 * packed in that order.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// VIP修改昵称请求 WP_MSG_ID_VIP_MODIFY_NICKNAME_REQ
    /// </summary>
    [Serializable]
    public class WPServer_VipModify_NickNameReq : BasePacker
    {
        public const int _SIZE = 4 + 49 + 4; // 57

        public uint dwUserID;       // 用户ID
        private byte[] strNickName = new byte[49];
        public int iOpt;            // 操作

        public string NickName
        {
            get { return Utils.Utf8BytesToUtf8String(strNickName); }
            // Unlike most string setters in these messages, this conversion gets a limit of 48,
            // one less than the 49-byte array.
            set { Utils.Utf8StringToUtf8Bytes(value, strNickName.Length - 1).CopyTo(strNickName, 0); }
        }

        public WPServer_VipModify_NickNameReq(uint userId, string nickName, int opt = 0)
        {
            dwUserID = userId;
            // Set through the property so that the limit applies.
            NickName = nickName;
            iOpt = opt;
        }

        protected override void packMsgBody()
        {
            packField(dwUserID);
            packField(strNickName);
            packField(iOpt);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, nickName={2}, opt={3}", base.ToString(), dwUserID, NickName, iOpt);
        }
    }
}
