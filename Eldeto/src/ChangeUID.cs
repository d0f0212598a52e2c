/*
 * Shows the signed-in user's ID in a label and handles switching accounts. On click it clears the
 * communication message queue, drops the hall connection, loads the Start scene, logs out of the
 * platform and replaces the full task list with an empty one. ClearCurrentUserDatas resets
 * message, task and award state held in static or singleton objects.
 */
using UnityEngine;
using Eldeto.Common;
using Eldeto.Game.PublicModule.AwardRoom;

public class ChangeUID : MonoBehaviour {
    private void Start() {
        UILabel lbl_UID = GetComponent<UILabel>();
        // Expects a UILabel on the same GameObject; the text is set only once, at Start.
        lbl_UID.text = string.Format("UID: {0}", HallLogic.m_selfinfo.dwUserID);
    }

    private void ClearCurrentUserDatas() {
        MessageHandler.newMsgCount = 0;
        MessageHandler.HasRequestedAnnounce = false;

        TaskDataManager.getInstance().invisibleList.Clear();
        TaskDataManager.getInstance().lifeTaskList.Clear();
        TaskDataManager.getInstance().visibleList.Clear();
        TaskDataManager.getInstance().allTaskDataList.Clear();
        TaskDataManager.getInstance().dayTaskList.Clear();

        AwardRoom.AwardList.Clear();
        AwardRoom.IsLoadAwardList = false;
        AwardRoom.retSetAwardNum(0);
    }

    void OnClickChangeUID() {
        //退出登录不退出程序
        CommModule.ClearMsgQueue();
        HallModule.Singleton.Disconnect();
        Application.LoadLevel("Start");
        PlatformHelper.logout(null, null, null);
        // clear all tasks in list
        TaskDataManager.getInstance().allTaskDataList = new System.Collections.Generic.List<TaskData>();

    }

}
