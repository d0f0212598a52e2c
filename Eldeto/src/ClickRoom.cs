/*
 * Handles a tap on a room button. If the player's score meets the server's low limit, it shows a
 * loading prefab, starts a 30-second timeout and sends the enter-room request. The loading ends on
 * Escape, on timeout, or when other code calls StopAnimationOnly. The static showeComeInRoomError
 * helpers show enter-room failure dialogs.
 */
using UnityEngine;
using System.Collections;
using Eldeto.Common;
using System.Collections.Generic;

/**
 * 对于各个房间的鼠标响应
 * 会在点击时播放一个loading窗口
 */
public class ClickRoom : MonoBehaviour {

    public FIELD_TYPE mFieldType;
    /// <summary>
    /// Filled in by RoomChoose.Start from the hall's level server list; it is matched against score
    /// limits and stored in Global.GameServerId.
    /// </summary>
    public ushort m_server_id;
    private CommModule common;
    private GameObject loading;

    /** are we entering game now */
    private bool isEntering = false;
    //tempParty产品只有一个按钮所以，暂时通过这种方式停止loading动画
    public static bool stopLoadingAni = false;

	// Use this for initialization
	void Start () {
        common = CommModule.Singleton;
	}

	void OnClick()
	{
        // A true result means BaseConfig handled the click itself, so the default entry is
        // skipped.
        if (BaseConfig.Instance().ClickRoom(this))
        {
            return;
        }

        EnterRoom();
	}

    public void EnterRoom()
    {
        // Blocks a second request while a loading window is up; the flag is cleared by Escape, by
        // the timeout or by the static stop flag.
        if (isEntering) {
            return;
        }

        if (IsQualifiedToEnterRoom(m_server_id) == false) {
            PopMessageUtil.showPopMessage(RoomList.LeverRoomHint[(int)mFieldType],(int)PopMessageUtil.PopTime.LONG);
            return;
        }
        isEntering = true;
        StatisticsUtil.onEventStart("EnterRoomTime");

        loading = Util.loadPrefab("Prefabs/loading");
        Vector3 scale = loading.transform.localScale;

        loading = Instantiate(loading) as GameObject;
        loading.transform.parent = gameObject.transform;
        //放到摄像机前绘制
        loading.transform.localScale = scale;
        loading.transform.localPosition = new Vector3(0,0,-1);
        StartCoroutine("OnTimeOut");
        CommModule.EnterRoom(mFieldType, null);
        Global.GameServerId = m_server_id;
        string goName = gameObject.name;
        // Reports the last character of the object name, e.g. "server_item2" gives "2".
        StatisticsUtil.addRoomEvent(goName.Substring(goName.Length - 1, 1));
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            DebugManager.Log("点击返回键，取消loading");
            isEntering = false;
            StopCoroutine("OnTimeOut");
            Destroy(loading);
        }

        // Only an instance that is currently entering consumes the shared flag and resets it.
        if (stopLoadingAni && isEntering)
        {
            stopLoadingAni = false;
            isEntering = false;
            StopCoroutine("OnTimeOut");
            Destroy(loading);
        }

    }

    IEnumerator OnTimeOut()
    {
        yield return new WaitForSeconds(30);
        isEntering = false;
        Destroy(loading);
        Dialog.ShowOnlyMessage("进房间失败（通信超时）！");
        StatisticsUtil.addErrorEvent("RoomChoose", "进房间失败（通信超时)");
    }

    /**
     * 检查当前分数下是否能进入这个房间
     */
    bool IsQualifiedToEnterRoom(ushort serverID)
    {
        bool isQualified = true;
        ArrayList limits = HallLogic.score_limit_list;
        // Only the first entry for this server counts, and only its low limit is compared: a low
        // limit of 1000 with LastScore 500 refuses entry. A server with no entry is allowed.
        foreach (ST_GameScoreLimit limit in limits)
        {
            if (serverID == limit.serverID) {
                DebugManager.LogWarning("limit score: " + limit.iLowLimit + "---" + limit.iHighLimit);
                if (Global.LastScore < limit.iLowLimit)
                {
                    isQualified = false;
                }
                break;
            }
        }
        return isQualified;
    }

    //停止继续发房间登陆loading，修改原来只接受一个stopLoadingAni的方式
    public static void StopAnimationOnly()
    {
        stopLoadingAni = true; 
    }

    internal static void showeComeInRoomError(string str, DialogCanMulti.ClickDelegate jumpHandler) 
    {
        showeComeInRoomError(str, jumpHandler, true);
    }

    internal static void showeComeInRoomError(string str, DialogCanMulti.ClickDelegate jumpHandler, bool comeInRoom)
    {
        if (Application.loadedLevelName.Equals("RoomChoose")) 
        {
            StopAnimationOnly();
        } 
        else if (jumpHandler == null) 
        {
            jumpHandler = jumpToHall;
            // Each dialog using the default handler adds 2 and jumpToHall subtracts 2. With two
            // dialogs open the level goes 4, 2, 0, so only the last confirmed close loads
            // RoomChoose.
            dialogLevel += 2;
        }

        DialogCanMulti showDialog = new DialogCanMulti();
        string showStr = comeInRoom? TextManager.LoadText("come_room_fail") + " " + str : str;
        showDialog.Show(showStr, jumpHandler, dialogLevel);
    }
    private static int dialogLevel=0;

    private static void jumpToHall(bool isok)
    {
        dialogLevel -= 2;
        DebugManager.Log("jumpToHall ");
        if (isok)
        {
            if (Application.loadedLevelName.Equals("RoomChoose")) {
            } else {
                if(0==dialogLevel){
                    SceneManager.LoadAppScenes("RoomChoose");
                }
            }
        }
    }
}
