/*
 * Counts new notices and mails after login: Register hooks HandleMsg into the UI message stream
 * and, on the first call only, sends one notice request and one mail request for the user's own
 * ID. The handler adds the item count of each finished reply to newMsgCount, and it passes every
 * message on by returning true.
 */
using Eldeto.Common;

/// <summary>
/// 公告和邮件: 每次登录请求一次, 记下收到的新消息数
/// </summary>
public class MessageHandler
{
    public static readonly MessageHandler Singleton = new MessageHandler();

    public static int newMsgCount;              // 未看的公告和邮件数
    /// <summary>
    /// Nothing in this class clears it, so a later Register in the same run sends no new requests.
    /// </summary>
    public static bool HasRequestedAnnounce;    // 本次登录已请求过公告和邮件

    private MessageHandler() { }

    public void Register()
    {
        CommModule.AddStaticUiMsgHandler(HandleMsg);
        if (!HasRequestedAnnounce)
        {
            HasRequestedAnnounce = true;
            int uid = (int)HallLogic.m_selfinfo.dwUserID;
            CommModule.SendNoticeReq(uid, GlobalData.GAME_ID, 0, 0);
            CommModule.ReqMail(uid, GlobalData.GAME_ID, 0, 0);
        }
    }

    private bool HandleMsg(MsgItem item)
    {
        if (item.idMain != WpMsgs.WPS_SERVER_MSG)
            return true;
        if (item.idSub == WpMsgs.WP_MSG_ID_NOTICE_RESP)
        {
            WPServer_Notice_Resp resp = (WPServer_Notice_Resp)item.msg;
            // Replies not marked as the end add nothing to the count.
            if (resp.IsEnd)
                newMsgCount += resp.Items.Count;
        }
        else if (item.idSub == WpMsgs.WP_MSG_ID_MAIL_RESP)
        {
            WPServer_Mail_Resp resp = (WPServer_Mail_Resp)item.msg;
            if (resp.IsEnd)
                newMsgCount += resp.Items.Count;
        }
        return true;
    }
}
