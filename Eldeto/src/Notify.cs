/*
 * Handles incoming server messages. For hint messages from the server module it checks flag bits:
 * the perfect-award bit shows a plain message, and otherwise the cut-reason bit shows a dialog
 * that returns to login. For a connection-status message that reports an error, it logs, and
 * outside the RoomChoose, gaming and Connecting scenes it records an error event and shows the
 * same return-to-login dialog. ShowNotify returns false in every case.
 */
using UnityEngine;
using Eldeto.Common;
using Eldeto.Common.Config;

internal class Notify
{
    /// <summary>
    /// 接收到服务器消息的处理方法
    /// </summary>
    public static bool ShowNotify(MsgItem item)
    {
        if (item.idMain == (byte)MdmType.MDM_ID_WP_LIBO_WPSERVER)
        {
            switch (item.idSub)
            {
                case (byte)WP_WPServer_HintIDMSG.WP_SUBID_HINT_MSG_EX:
                    {
                        var msg = (WP_WPServer_Hint_Msg_Ex)item.msg;
                        // Perfect-award is tested first, so if both bits are set, only the plain
                        // message appears. If neither is set, nothing is shown.
                        if ((msg.flag & (int)WP_WPServer_Hint_Msg_Ex.OP.HTEX_PERFECT_AWARD) != 0)
                        {
                            DebugManager.Log("Notify---WP_WPServer_Hint_Msg_Ex.OP.HTEX_PERFECT_AWARD ");
                            Dialog.ShowOnlyMessage(msg.HintString);	
                        }
                        else if ((msg.flag & (int)WP_WPServer_Hint_Msg_Ex.OP.HTEX_CUTREASON) != 0)
                        {
                            DebugManager.Log("Notify---WP_WPServer_Hint_Msg_Ex.OP.HTEX_CUTREASON ");
                            Dialog.Show(msg.HintString, BackToLogin, true);
                        }
                        break;
                    }
            }
        }
        else if (item.idMain == (byte)MdmType.MDM_ID_WP_CLIENT_NET_STATE && item.idSub == Const.WPClient_SUB_CONNECT_STATUS)
        {
            SCMDisconnectOrHeartMissed msg = (SCMDisconnectOrHeartMissed)item.msg;
            if (msg.IsError)
            {
                DebugManager.LogError("连接已断开！[0000] {0}", Application.loadedLevelName);
                // These scenes are skipped, so no dialog or error event is raised there; only the
                // log line above runs.
                if (Application.loadedLevelName != "RoomChoose" && Application.loadedLevelName != "gaming" && Application.loadedLevelName != "Connecting")
                {
                    StatisticsUtil.addErrorEvent("Common", "连接已断开！[0000]");
                    Dialog.Show("连接已断开！[0000]", BackToLogin, true);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// isok is ignored, so any dialog result reloads the Start scene.
    /// </summary>
    public static void BackToLogin(bool isok)
    {
        SceneManager.LoadAppScenes("Start");
    }
}
