using System;
using System.Collections;
using UnityEngine;
using Eldeto.Common;
using Mono.Xml;
using System.Security;

/// <summary>
/// Sets up the room list: it registers a hall message handler, checks whether the player was just
/// kicked, then downloads the room-level XML once and caches it statically. Each level element
/// gives a base score, a ticket and an entry condition. For every active room item, the condition
/// is shown as a label and stored in limitserver. Later score updates, from a common-info message
/// or the reward callback, compare the player's score with these limits to add or remove a lock
/// overlay on each room.
/// </summary>
public class RoomList : MonoBehaviour
{
    /// <summary>
    /// Static cache shared by all instances; while it is empty getXmlData downloads, and once it is
    /// filled later scenes reuse it without a request.
    /// </summary>
    private static String xml = string.Empty; /*必须在后台给的地址下写入以下数据
                                                <level baseScore="50" minPoint="50" condition="500" />
                                                <level baseScore="100" minPoint="100" condition="1000" />
                                                <level baseScore="500" minPoint="500" condition="5000" />
                                                baseScore：   为底分
                                                minPoint：      为房间门票
                                                condition：      为房间进入条件*/
    /// <summary>
    /// 加注 提示 文字内容
    /// </summary>
    public static string[] LeverRoomHint = new string[3];//一共3个房间

    /// <summary>
    /// Maps room number 1 to 3 to its entry condition as an int. Only rooms whose item was active
    /// during Start get an entry, and updateRoomLock skips the rest.
    /// </summary>
    private Hashtable limitserver;//限定服务器

    void Awake()
    {
        // Created in Awake so it exists before any handler or callback set up in Start can read
        // it.
        limitserver = new Hashtable();
    }

    /// <summary>
    /// Runs as a coroutine. The handler and the kick check start before the download, so messages
    /// that arrive meanwhile are handled, but limitserver stays empty until parsing finishes.
    /// </summary>
    IEnumerator Start()//仅执行一次
    {
        CommModule.Singleton.RegUiMsgHandler(UIHandleMessage);
        StartCoroutine("CheckKickOutState");

        yield return StartCoroutine(getXmlData());
        // If the download failed the cache is still empty, so no labels or limits are set.
        if (!xml.Equals(string.Empty))
        {
            Hashtable xmldata = parseXmlData(xml);
            // Assumes level keys run from 1 to Count. A null entry for a missing key is skipped,
            // and keys beyond Count are never visited.
            for (int i = 1; i <= xmldata.Count; i++)
            {
                GameObject serveritem = GameObject.Find(string.Format("server_info{0}", i));
                if (serveritem != null)
                {
                    if (xmldata[i] != null)
                    {
                        string[] info = (String[])xmldata[i];
                        string baseScorestring = info[0];
                        string minPointstring = info[1];
                        string minLimitString = info[2];
                        GameObject item = GameObject.Find(string.Format("server_item{0}", i));
                        if (item != null && item.activeSelf)
                        {
                            Transform limitScore = serveritem.transform.FindChild("lmit_label");
                            // A condition of "0" is shown as the "none" text instead of the
                            // number.
                            string result = "0".Equals(minLimitString) ? "无" : minLimitString;
                            limitScore.GetComponent<UILabel>().text = result;
                            limitScore.localPosition = new Vector3(30f, -42f, -1f);
                            // int.Parse throws on a non-numeric condition, which ends this
                            // coroutine before the reward callback is registered.
                            limitserver[i] = int.Parse(minLimitString);
                        }
                    }
                }
            }
        }
        // After a reward adds money, RefreshPoint re-checks the locks against the cached self
        // score.
        BaseConfig.Instance().RewardsAddMoneyCallBack(RefreshPoint);
    }

    IEnumerator CheckKickOutState()
    {
        yield return new WaitForSeconds(0.01F);
        if (Playing.AlwaysNotReady)
        {
            Dialog.ShowOnlyMessage("您长时间不准备，被踢出房间了!");
            // The flag is cleared after the dialog so the message appears only once.
            Playing.AlwaysNotReady = false;
        }
    }

    void BackToLogin(bool isok)
    {
        if (isok)
        {
            HallModule.Singleton.Disconnect();
            SceneManager.LoadAppScenes("Start");
        }
    }

    /// <summary>
    /// 获取网络数据
    /// </summary>
    static IEnumerator getXmlData()
    {
        // On a network error xml stays empty, so a later Start tries the download again.
        if (xml.Equals(string.Empty))
        {
            String url = "http://www.gameportal.example/mobile/gameConfig_tlj.xml";
            Boolean netError = false;
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null) { netError = true; }
            else
            {
                xml = www.text;
            }
        }
        DebugManager.Log(" get server text  " + xml);
    }

    /// <summary>
    /// 解析XML数据
    /// </summary>
    /// <param name="xml"></param>
    static Hashtable parseXmlData(String xml)
    {
        // Each child of the root element gives baseScore, an optional minPoint and condition.
        // minPoint is declared outside the loop, so an element without it reuses the previous
        // element's value.
        Hashtable result = new Hashtable();
        SecurityParser parser = new SecurityParser();
        parser.LoadXml(xml);
        SecurityElement resultxml = parser.ToXml();
        int count = resultxml.Children.Count;
        String baseScore, minPoint = string.Empty, condition;
        for (int i = 0; i < count; i++)
        {
            SecurityElement item = (SecurityElement)resultxml.Children[i];
            // baseScore and condition must be present, because a missing attribute gives null and
            // ToString then throws.
            baseScore = item.Attributes["baseScore"].ToString();
            if (item.Attributes.ContainsKey("minPoint"))
            {
                minPoint = item.Attributes["minPoint"].ToString();
            }
            condition = item.Attributes["condition"].ToString();
            if (item.Attributes.ContainsKey("level"))
            {
                // An explicit level attribute is used as the key, otherwise the key is the 1-based
                // position. Hashtable.Add throws if two elements produce the same key.
                result.Add(int.Parse(item.Attributes["level"].ToString()), new string[] { baseScore, minPoint, condition });
            }
            else
            {
                result.Add(i + 1, new string[] { baseScore, minPoint, condition });
            }
            string format = TextManager.Get("hall_notqualifiedtoenterroom");
            // Fills the localized template by replacing "{1}" with the base score and "{2}" with
            // the condition; for example 100 and 1000 are inserted into the text.
            LeverRoomHint[i] = format.Replace("{1}", baseScore).Replace("{2}", condition);
        }
        return result;
    }

    void RefreshPoint()
    {
        updateRoomLock(HallLogic.m_selfinfo.iScores);
    }

    private bool UIHandleMessage(MsgItem item)
    {
        switch (item.idMain)
        {
            case Eldeto.Common.MainC2S.MSG_HALL:
                switch (item.idSub)
                {
                    case Eldeto.Common.Hall.HALL_YOUR_GAMEDATA: OnHallYourGameData22(item); break;
                    case Eldeto.Common.Hall.HALL_PROPERTYEX: OnHallPropertyEx(item); break;
                    case Eldeto.Common.Hall.HALL_COMMONINFO_RES: OnUserCommonInfoRes(item); break;
                }
                break;
        }
        // Returns true for every message, whether or not it was one of the three hall sub-messages
        // handled here.
        return true;
    }

    void OnHallYourGameData22(MsgItem item)
    {
        GlobalData.has_enterroom = true;
    }

    void OnHallPropertyEx(MsgItem item)
    {
        var data = (WPServer_Hal_PropertyEX)item.msg;
        DebugManager.Log("Prepare_Timeout = {0}", data.PrepareTimeOut);
        Playing.m_timeout_prepare = data.PrepareTimeOut;
    }

    void OnUserCommonInfoRes(MsgItem item)
    {
        WPServer_CommonInfo_Res recv = (WPServer_CommonInfo_Res)item.msg;
        // Uses the score carried in the message itself rather than the cached self info.
        updateRoomLock(recv.iScore);
    }

    /// <summary>
    /// For each room with a known limit, adds a lock overlay when the score is below the limit and
    /// removes an existing one otherwise. With a limit of 1000, a score of 900 adds the lock and a
    /// later score of 1200 destroys it.
    /// </summary>
    void updateRoomLock(int iScore)
    {
        for (int i = 1; i <= 3; i++)
        {
            if (limitserver.ContainsKey(i))
            {
                GameObject item = GameObject.Find(string.Format("server_item{0}", i));
                // Instantiate names the copy "room_lock(Clone)", so this lookup finds a lock added
                // earlier and avoids stacking a second one.
                Transform room_lock = item.transform.FindChild("room_lock(Clone)");
                if (iScore < (int)limitserver[i])
                {
                    if (room_lock == null)
                    {
                        GameObject tempLock = (GameObject)Instantiate(Util.loadPrefab("Prefabs/Room/room_lock"));
                        tempLock.transform.parent = item.transform;
                        tempLock.transform.localPosition = new Vector3(0f, 0f, -2f);
                        tempLock.transform.localScale = new Vector3(1f, 1f, 1f);

                        Transform lock_bg = tempLock.transform.Find("lock_bg");
                        // Every lock uses sprite "suo1", whatever the room number.
                        lock_bg.GetComponent<UISprite>().spriteName = string.Format("suo{0}", 1);
                        lock_bg.GetComponent<UISprite>().MakePixelPerfect();
                    }
                }
                else if (room_lock != null)
                {
                    Destroy(room_lock.gameObject);
                }
            }
        }
    }
}
