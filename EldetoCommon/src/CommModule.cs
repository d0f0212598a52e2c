/*
 * Bridges network messages from the hall and room modules to UI handlers on Unity's main loop.
 * Awake registers HandleMessages with both module singletons and HandleUnknownMessages with the
 * hall. Both wrap what arrives in a MsgItem and enqueue it on the static m_queue under a lock. The
 * GetMsg coroutine, launched by Start, dequeues items while Active is true and invokes the static
 * handler chain, then the instance chain. Stop disconnects and halts the background parts before
 * emptying the queue. Most other members forward requests to HallModule or RoomModule.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Eldeto.Common
{
    public class CommModule : MonoBehaviour
    {
        /// <summary>
        /// Stays true until Start launches GetMsg, which keeps Start from starting the coroutine
        /// again while it runs. Stop and OnDestroy set it back to true, and the GetMsg loop then
        /// exits at its next check.
        /// </summary>
        private volatile bool m_stop;
        /// <summary>
        /// Instance chain of UI handlers. Awake_Drasazo seeds it with a lambda that returns true,
        /// so the Invoke in GetMsg has a target even after every registered handler has been
        /// removed.
        /// </summary>
        private UiMsgHandler m_uiMsgHandler;
        private HallModule hall;
        private RoomModule room;
        public static CommModule Singleton;

        /// <summary>
        /// Static and shared by the producers and the dispatcher, and each access in this class
        /// locks on the queue object itself. It holds MsgItem instances, which GetMsg casts back on
        /// dequeue.
        /// </summary>
        public static Queue m_queue = new Queue();
        /// <summary>
        /// While false, GetMsg leaves queued items in place and checks again every 0.2 seconds.
        /// Start sets it to true.
        /// </summary>
        public static bool Active { get; set; }

        #region StaticUiMsgHandler
        /// <summary>
        /// Static handler chain, invoked for each dequeued item before the instance chain. The seed
        /// lambda keeps it invocable when no handler has been added.
        /// </summary>
        static UiMsgHandler mStaticUiMsgHandler = (MsgItem item) => { return true; };
        public static UiMsgHandler AddStaticUiMsgHandler(UiMsgHandler hdl)
        {
            // Removing first keeps a handler from being added twice, and removing one that is
            // absent changes nothing. The combined chain is returned to the caller.
            mStaticUiMsgHandler -= hdl;
            mStaticUiMsgHandler += hdl;
            return mStaticUiMsgHandler;
        }
        public static UiMsgHandler DelStaticUiMsgHandler(UiMsgHandler hdl)
        {
            mStaticUiMsgHandler -= hdl;
            return mStaticUiMsgHandler;
        }
        public static void ClearStaticUiMsgHandlers()
        {
            // Replacing the chain with a fresh no-op drops every added handler while keeping
            // Invoke callable.
            mStaticUiMsgHandler = (MsgItem _) => { return true; };
        }
        #endregion

        #region for debug
        /// <summary>
        /// It has the same signature as MonoBehaviour.print, so calls inside this class bind here,
        /// and the empty body discards their messages.
        /// </summary>
        public static void print(System.Object message)
        {
        }
        #endregion

        #region Unity Messages
        private void Awake()
        {
            print("Awake: " + Application.loadedLevelName);

            Singleton = this;
            // Marks the dispatcher as not yet running, which the guard in Start relies on.
            m_stop = true;
            Awake_Drasazo();
        }

        private string getDelegatesString()
        {
            // Counts the entries in the instance chain, the seed lambda included.
            return m_uiMsgHandler.GetInvocationList().Length.ToString();
        }

        private void Awake_Drasazo()
        {
            m_uiMsgHandler = (MsgItem item) =>
            {
                return true;
            };

            hall = HallModule.Singleton;
            // The hall receives both the typed handler and the raw-byte handler, while the room
            // receives only the typed one.
            hall.RegisterMsgHandler(this.HandleMessages, this.HandleUnknownMessages, true);

            room = RoomModule.Singleton;
            room.RegisterMsgHandler(this.HandleMessages);

            // Sends Unity log output to LogCallback below.
            Application.RegisterLogCallback(this.LogCallback);
        }

        public void LogCallback(string condition, string stackTrace, LogType type)
        {
            // Only Exception, Error and Assert entries are relayed, together with their stack
            // trace. Warnings and ordinary logs fall through the switch and are dropped.
            switch (type)
            {
            case LogType.Exception:
            case LogType.Error:
            case LogType.Assert:
                Debug.LogTimeErr("UI::: {0},{1}{2}", condition, Environment.NewLine, stackTrace);
                break;
            }
        }

        public void Start()
        {
            Active = true;
            // Start is public, so this guard stops a repeated call from launching a second GetMsg
            // while one is already running.
            if (m_stop)
            {
                m_stop = false;

                // Started by name so that OnDestroy can stop it with StopCoroutine using the same
                // string.
                StartCoroutine("GetMsg");
                print("CommModule Start ...");
            }
        }
        #endregion

        #region Callbacks
        public void UnRegUiMsgHandler(UiMsgHandler uiMsgHandler)
        {
            // A null handler is ignored, matching RegUiMsgHandler, which returns false for null.
            if (uiMsgHandler == null) return;

            m_uiMsgHandler -= uiMsgHandler;
        }

        public bool RegUiMsgHandler(UiMsgHandler uiMsgHandler)
        {
            if (uiMsgHandler == null) return false;

            // Uses the same remove-then-add pattern as the static chain, so registering a handler
            // twice leaves one entry.
            m_uiMsgHandler -= uiMsgHandler;
            m_uiMsgHandler += uiMsgHandler;
            return true;
        }

        public bool HandleMessages(byte idMain, byte idSub, System.Object obj)
        {
            // GetMsg and ClearMsgQueue also lock m_queue before touching it, so enqueue, dequeue
            // and clear never overlap.
            lock (m_queue)
            {
                // Shop configuration messages are also written to the log, and they are still
                // enqueued like every other message.
                if (obj is WPServer_ShopConfigInfo)
                {
                    Debug.Log(obj);
                }
                // The payload object is queued by reference and is not copied.
                MsgItem item = new MsgItem(idMain, idSub, obj);
                m_queue.Enqueue(item);
            }
            return true;
        }
        public bool HandleUnknownMessages(byte[] data, int len, int offset = 0, Pub.CMsgIds cids = null)
        {
            lock (m_queue)
            {
                // Copies len bytes starting at offset into a new buffer, so the queued item owns
                // its bytes. With offset 10 and len 20, source bytes 10 through 29 become buf[0]
                // through buf[19].
                byte[] buf = new byte[len];
                Array.Copy(data, offset, buf, 0, len);
                // The item's ids are read from cids, so callers must supply it.
                MsgItem item = new MsgItem(cids.ids.idMain, cids.ids.idSub, buf);
                m_queue.Enqueue(item);
            }

            return true;
        }
        IEnumerator GetMsg()
        {
            // Runs until m_stop becomes true. With an empty queue, each pass just yields for one
            // frame.
            while (!m_stop)
            {
                if (m_queue.Count > 0)
                {
                    // Items wait while Active is false, and the 0.2 second pause avoids rechecking
                    // on every frame.
                    if (!Active)
                    {
                        yield return new WaitForSeconds(0.2f);
                        continue;
                    }
                    MsgItem item = null;
                    // thread/mutex
                    lock (this)
                    {
                        lock (m_queue)
                        {
                            // The dequeue and the wrapper copy happen under the queue lock. The
                            // handlers run after that lock is released, so producers can keep
                            // enqueuing during dispatch.
                            item = MsgItem.Clone(m_queue.Dequeue());
                        }
                        if (item == null) continue;
                        try
                        {
                            // Static handlers run before instance handlers. A throwing handler
                            // stops the rest of the dispatch for this item, including the whole
                            // instance chain if the static chain throws. The catch logs the item
                            // and the exception, and the loop moves on to the next item.
                            mStaticUiMsgHandler.Invoke(item);
                            m_uiMsgHandler.Invoke(item);
                        }
                        catch (Exception ex)
                        {
                            Debug.LogTimeErr("CM >>> {0} >>> {1}", item, ex.ToString());
                        }
                    }
                    // After a dispatch the loop yields here and again below, so the queue drains
                    // at most one item every two frames. For example, 10 queued items take at
                    // least 20 frames.
                    yield return null;
                }
                yield return null;
            }
        }
        private void OnDestroy()
        {
            // Setting m_stop as well ends the loop if the coroutine resumes. Clearing Singleton
            // means static callers no longer reach a destroyed component.
            StopCoroutine("GetMsg");
            m_stop = true;
            Singleton = null;

            Resources.UnloadUnusedAssets();
        }
        public void ClearTask()
        {
            MsgCmdManager.Singleton.StopTask(false);
        }

        /// <summary>
        /// Shutdown order: disconnect hall and room, set the stop flag, then stop command tasks,
        /// the socket receive thread, the unpacker and the coroutines. The queue is emptied last,
        /// which discards anything still pending.
        /// </summary>
        public void Stop()
        {
            Debug.LogTime("CommModule Stop --L-- " + Application.loadedLevelName);

            hall.Disconnect();
            room.Disconnect();

            m_stop = true;

            ClearTask();

            SySocket.StopRecvThread();

            SyComPacker.Singleton.StopUnpacker();

            StopAllCoroutines();
            ClearMsgQueue();
        }
        /// <summary>
        /// Quitting the application runs the full Stop sequence.
        /// </summary>
        private void OnApplicationQuit()
        {
            Stop();
        }

        /// <summary>
        /// Static so that pending messages can be discarded without an instance. It locks the queue
        /// the same way the producers do.
        /// </summary>
        public static void ClearMsgQueue()
        {
            lock (m_queue)
            {
                m_queue.Clear();
            }
        }

        #endregion

        #region Hall and room requests
        /// <summary>
        /// The instance requests below use the hall and room fields cached in Awake_Drasazo, so
        /// Awake must have run first. Each one returns whatever the module call returns.
        /// </summary>
        public void Login(string name, string psw, ushort gameId, string bindcode = "", bool pswEncrypted = false)
        {
            hall.UserLogin(name, psw, gameId, bindcode, pswEncrypted);
        }
        public void ReLogin()
        {
            print("R e L o g i n . . .");
            hall.ReLogin(Pub.GAME_ID);
        }
        /// <summary>
        /// When no values are given, registration goes to a fixed default host and port.
        /// </summary>
        public void Register(string loginname, string password, string nickname, byte bsex, string regSvr = "login.game.example", int regSvrPort = 5060)
        {
            hall.UserRegister(loginname, password, nickname, bsex, regSvr, regSvrPort);
        }
        public bool EnterRoom(ushort serverid)
        {
            return hall.EnterRoom(serverid);
        }

        public bool FindSeat()
        {
            // Requests a seat using the find-all option, narrowed to a byte.
            return room.SendFindSeatReq((byte)WP_WPServerFindSeat.OP.EM_FINDSEAT_ALL);
        }
        public bool ComeinRoom(int roomid, int station)
        {
            // Both arguments are narrowed without checks. roomid keeps its low 16 bits, so 70000
            // becomes 4464, and station keeps its low 8 bits.
            return room.SendComeinRoom((ushort)roomid, (byte)station);
        }
        public bool SendIAmReady()
        {
            return room.SendIAmReady(0);
        }
        public bool SendRoomLeft()
        {
            return room.SendRoomLeft(0);
        }
        public bool SendCutGameServer()
        {
            return hall.SendCutGameServer(0);
        }
        #endregion

        /// <summary>
        /// From here on, the static helpers mostly call HallModule.Singleton directly, so they work
        /// without a CommModule instance. The instance wrappers above use the cached hall field
        /// instead.
        /// </summary>
        public static void FastRegister(string password, string tgId)
        {
            HallModule.Singleton.DoTaskFastRegisterTuiGuang(password, tgId);
        }
        public bool ModifyInfo(uint uid, byte sex, string loginname, string nickname, string password, string oldpassword)
        {
            return hall.ModifyInfo(uid, sex, loginname, nickname, password, oldpassword);
        }
        public void Log(object obj)
        {
            hall.Log(obj);
        }
        public bool LogInfo { get { return hall.LogInfo; } set { hall.LogInfo = value; } }
        public bool SendBindMobileReq(byte byOP, string strMobile, string strOldMobile, string strVerifyCode)
        {
            return hall.SendBindMobileReq(byOP, strMobile, strOldMobile, strVerifyCode);
        }

        /// <summary>
        /// Combines the bind types with bitwise OR: types with values 1 and 4 give an op of 5, and
        /// passing no types sends 0.
        /// </summary>
        public bool SendBindMobileReq(string strMobile, string strOldMobile, string strVerifyCode, params EM_BIND_TYPE[] bts)
        {
            byte op = 0;
            foreach (var bt in bts)
                op |= (byte)bt;
            return hall.SendBindMobileReq(op, strMobile, strOldMobile, strVerifyCode);
        }

        public bool SendUserChat(string strDat)
        {
            return room.SendUserChat(strDat);
        }
        public void LORSANIXGetCheckCode(string mobile, ushort gameId)
        {
            hall.DoTaskLORSANIXCheckCode(mobile, gameId);
        }
        public void LORSANIXGetNewPassword(string mobile, string checkCode, ushort gameId)
        {
            hall.DoTaskLORSANIXGetNewPassword(mobile, checkCode, gameId);
        }

        public void SendGetGameUserNum()
        {
            hall.SendGetGameUserNum();
        }

        public void ChangeTable(ushort gameServerId)
        {
            Debug.Log("CommModule.ChangeTable()");
            // The table and chair are HallLogic's current values at the time of the call.
            hall.DoTaskChangeTable(gameServerId, HallLogic.curr_table, HallLogic.curr_chair);
        }
        public static void ChangeTableEx(ushort gameServerId)
        {
            Debug.Log("CommModule.ChangeTableEx()");
            // Static variant that reads the same current table and chair but calls
            // DoTaskChangeTableEx through HallModule.Singleton.
            HallModule.Singleton.DoTaskChangeTableEx(gameServerId, HallLogic.curr_table, HallLogic.curr_chair);
        }

        public bool SendHallQueneJoin(byte isQuene)
        {
            return hall.SendHallQueneJoin(isQuene);
        }

        public bool SendMacthRank(int serverid, int rankNum = 10)
        {
            return hall.SendMacthRank(serverid, rankNum);
        }

        public bool SendBindInfo()
        {
            return hall.SendBindInfo();
        }

        public static void SetSvrIpPort(string CTS_host, int CTS_port, string REG_host, int REG_port, ushort gameId = 0, bool packGameMsgs = false, bool forceLog = false)
        {
            Pub.SetSvrIpPort(CTS_host, CTS_port, REG_host, REG_port, gameId, packGameMsgs, forceLog);
        }

        public static void SetSvrIpPort0(ushort gameId = 0, bool packGameMsgs = false)
        {
            // Fixed defaults for both servers, using the same host on two different ports.
            Pub.SetSvrIpPort("login.game.example", 5170, "login.game.example", 5060, gameId, packGameMsgs);
        }

        public static void SetProxyIpPort(string ip = "", int port = 0)
        {
            Pub.SetProxyIpPort(ip, port);
        }

        public static void Login_3rdParty(ushort loginType3rd
            , ushort gameId, string name, string password
            , string bindCode = ""
            , string commonInput = ""
            , string specialInput = ""
            , string proxyInput = ""
            )
        {
            // The ushort is cast to emLoginType3rd without a range check. The constant false and
            // the empty string fill two fixed parameter slots.
            HallModule.Singleton.DoTaskLogin_3rdParty(
                (emLoginType3rd)loginType3rd, name, password, gameId, false, bindCode
                , ""
                , commonInput
                , specialInput
                , proxyInput
            );
        }

        public static void LoginWebYiDianTong(ushort gameId
            , string appId, string code, string tgid)
        {
            // Doubled braces are literal braces under string.Format. tid takes Utils.msNowString,
            // and the other three values are inserted as given.
            string json = string.Format("{{\"appid\":\"{0}\",\"code\":\"{1}\",\"tid\":\"{2}\",\"tgid\":\"{3}\"}}", appId, code, Utils.msNowString, tgid);
            string commonInput = "";
            string specialInput = "";
            string proxyInput = "";
            int sum = json.Length;
            // Splits the JSON into chunks of up to 200 characters, one per input field. With 450
            // characters, count is 3: specialInput gets characters 0 to 199, commonInput gets 200
            // to 399, and proxyInput gets the last 50.
            for (int count = (sum + 199) / 200, n = 0; n < count; sum -= 200, n++)
            {
                int curLen = sum > 200 ? 200 : sum;   // taking 200, tested.
                switch (n)
                {
                case 0:
                    specialInput = json.Substring(0, curLen);
                    break;
                case 1:
                    commonInput = json.Substring(200, curLen);
                    break;
                case 2:
                    // The third chunk is capped at 127 characters. With 600 characters, proxyInput
                    // gets 400 to 526 and the rest is dropped. From 601 characters on, a fourth
                    // pass runs but matches no case.
                    proxyInput = json.Substring(400, sum > 127 ? 127 : sum);
                    break;
                }
            }

            // Name, password and bind code are empty, so the login data travels only in the three
            // chunk strings.
            HallModule.Singleton.DoTaskLogin_3rdParty(
                emLoginType3rd.com_ydt_yd,
                "" //name
                , "" //password
                , gameId, false
                , ""// bindCode
                , ""
                , commonInput
                , specialInput
                , proxyInput
            );
        }

        public static void ChangeLogo(int index)
        {
            HallModule.Singleton.ChangeLogo(index);
        }
        public static void GetUserLogoIndex(uint userId, int iRes = 0)
        {
            HallModule.Singleton.SendUserDataReq(userId, iRes);
        }

        public static void SetForceEatHeartBeat(bool value)
        {
            // Writes the flag straight into the packer singleton's field.
            SyComPacker.Singleton.m_forceEatHeartRate = value;
        }

        public static void LogTime(string fmt, params object[] args)
        {
            // Prefixes the format with "UI>> " before passing the format and arguments to
            // Debug.LogTime.
            Debug.LogTime("UI>> " + fmt, args);
        }
        // Perfect award
		public static void SendGetPerfectAwardInfo()
        {
            HallModule.Singleton.SendGetPerfectAwardInfo();
        }

        public static void SendGetMatchServerList(string TGID)
        {
            // The cached match server list is emptied before the request goes out, so it holds no
            // entries from an earlier reply.
            HallLogic.raceserverlist.Clear();
            HallModule.Singleton.SendGetMatchServerList(TGID);
        }

        public static void SendNoticeReq(int userId, int gameId, int curIndex, int userData)
        {
            HallModule.Singleton.SendMsg(new WPServer_Notice_Req(userId, gameId, curIndex, userData));
        }

        public static void SendUserItemReqWithStr(int itemId, string param)
        {
            HallModule.Singleton.SendMsg(new WPServer_UseItemReqWithStr(itemId, param));
        }

        public static void EnterRoom(FIELD_TYPE ft, ServerRoom room = null)
        {
            // Static overload keyed by field type. The instance EnterRoom(ushort) instead takes a
            // server id and returns the hall's result.
            HallModule.Singleton.DoTaskEnterRoom(ft, room);
        }

        public static void SendMsg(object msg)
        {
            HallModule.Singleton.SendMsg(msg);
        }

        public void StartHeartBeat()
        {
            SyComPacker.Singleton.StartHeartBeat(15000);
        }

        public static void GetCommonInfo(uint userId, ushort gameId, int usrData0 = 0, int usrData1 = 0)
        {
            HallModule.Singleton.SendGetCommonInfo(userId, gameId, usrData0, usrData1);
        }

        public static void GetHonour(uint userId, ushort gameId, int usrData0 = 0, int usrData1 = 0)
        {
            HallModule.Singleton.SendGetHonour(userId, gameId, usrData0, usrData1);
        }

        public static void GetUserData(uint userId, int iRes = 0)
        {
            HallModule.Singleton.SendUserDataReq(userId, iRes);
        }

        public static void GetScoreHonorGoldpoint(uint userId, ushort gameId)
        {
            // Sends three independent requests in sequence, each with default user data.
            GetCommonInfo(userId, gameId);
            GetHonour(userId, gameId);
            GetUserData(userId);
        }

        public static bool SocketConnected
        {
            get
            {
                return SyComPacker.Singleton.Connected;
            }
        }

        public static uint GameSvrId
        {
            get
            {
                return HallModule.Singleton.GameSvrId;
            }
        }

        public static void PhoneReg_GetCheckCode(string mobile, ushort sortId = base_def.SORT_ID)
        {
            HallModule.Singleton.DoTaskPhoneRegGetCheckCode(sortId, mobile);
        }

        public static void PhoneReg_Register(string tgid, string mobile, string checkCode, ushort sortId = base_def.SORT_ID)
        {
            HallModule.Singleton.DoTaskPhoneRegister(sortId, tgid, mobile, checkCode);
        }

        public static void PhoneReg_GetPasswordStatus(int userId, int userData)
        {
            HallModule.Singleton.DoTaskPhoneRegPasswordStatus(userId, userData);
        }

        public static void PhoneReg_ChangePsw(uint userId, string name, string pswNew, string pswOld, uint gameId)
        {
        }

        public static void ReqMail(int userID, int gameID, int curIndex, int userData)
        {
            HallModule.Singleton.SendMsg(new WPServer_Mail_Req(userID, gameID, curIndex, userData));
        }

        /// <summary>
        /// 請求是否能夠進入競賽房間
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="gameId"></param>
        /// <param name="reserved"></param>
        public static void ReqAwardRoom(uint userId, int gameId, int reserved)
        {
            HallModule.Singleton.SendMsg(new MatchSvr_AwardRoom_Req2(userId, gameId, reserved));
        }

        /// <summary>
        /// 發送道具卡
        /// </summary>
        /// <param name="propId">道具ID</param>
        /// <param name="param1">道具參數1</param>
        /// <param name="param2">道具參數2</param>
        public static void SendUsePropItemReq(ENUM_PROPS_ID propId, int param1 = 0, int param2 = 0)
        {
            HallModule.Singleton.SendUsePropItemReq(propId, param1, param2);
        }

        public static void SendGsUserNumReq(uint userId, int gameId, int userData = 0)
        {
            HallModule.Singleton.SendMsg(new WPServer_GSUser_Req(userId, gameId, userData));
        }

        public static void SendActivityReq(int userId, int gameId, int verion)
        {
            // gameId and verion are narrowed to ushort, which keeps their low 16 bits.
            HallModule.Singleton.SendMsg(new _WPServer_Activity_Req(userId, (ushort)gameId, (ushort)verion));
        }

        public static void SendRankReq(int _type, int _page, int _showListNum, int _lastRefTime)
        {
            var info = HallLogic.UserDataEx.CommonInfo;

            // Games played is wins plus losses plus draws; for example, 10, 5 and 2 give 17.
            var jushu = info.iWin + info.iLose + info.iDraw;

            // The logo index is narrowed to a byte and the gold point value is cast to int before
            // sending.
            HallModule.Singleton.SendMsg(new _WPServer_Rank_Req(_type, _page, _showListNum, _lastRefTime
                , (byte)HallLogic.UserDataEx.userData.iLogo
                , HallLogic.SelfScore
                , HallLogic.SelfHonor
                , (int)HallLogic.SelfGoldPoint
                , HallLogic.m_selfinfo.iMoney
                , info.iWin
                , jushu
                ));
        }

        /// <summary>
        /// 校验各个模块的最新版本号
        /// </summary>
        /// <param name="clientVer"></param>
        public static void ReqVersionConfig(ENUM_VERSION_CONFIG verType, int clientVer)
        {
            HallModule.Singleton.SendMsg(new WPServer_ConfigVersionReq(verType, clientVer));
        }

        /// <summary>
        /// 請求道具配置表
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        public static void ReqPropConfig(int param1 = 0, int param2 = 0)
        {
            HallModule.Singleton.SendMsg(new WPServer_PropConfigReq(param1, param2));
        }

        /// <summary>
        /// 請求商店配置表
        /// </summary>
        /// <param name="shopType"></param>
        public static void ReqShopConfig(ENUM_SHOP_TYPE shopType, int param1, string carrier)
        {
            HallModule.Singleton.SendMsg(new WPServer_ShopConfigReq(shopType, param1, carrier));
        }
        /// <summary>
        /// 請求購買道具
        /// </summary>
        /// <param name="id"></param>
        /// <param name="carrier"></param>
        public static void ReqShopBuy(int id, string carrier = "", string version = "")
        {
            HallModule.Singleton.SendMsg(new WPServer_ShopBuyReq(id, carrier, version));
        }
        /// <summary>
        /// 請求側錄封包
        /// </summary>
        /// <param name="who"></param>
        /// <param name="target"></param>
        /// <param name="action"></param>
        /// <param name="param"></param>
        public static void ReqSayAction(uint who, uint target, ENUM_ACTION action, int param)
        {
            HallModule.Singleton.SendMsg(new WPServer_SayAction(who, target, action, param));
        }
        /// <summary>
        /// 單個任務狀態請求
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="gameId"></param>
        /// <param name="version"></param>
        /// <param name="taskId"></param>
        /// <param name="data0"></param>
        /// <param name="data1"></param>
        public static void ReqSingleTaskState(uint userId, ushort gameId, ushort version, int taskId, int data0 = 0, int data1 = 0)
        {
            HallModule.Singleton.SendMsg(new WPServer_Task_Single_Req(userId, gameId, version, taskId, data0, data1));
        }
        /// <summary>
        /// 請求用戶元寶數
        /// </summary>
        /// <param name="res1"></param>
        /// <param name="res2"></param>
        public static void ReqGoldIngots(int res1 = 0, int res2 = 0)
        {
            HallModule.Singleton.SendMsg(new WPServer_UserGoldIngotsReq(res1, res2));
        }

        /// <summary>
        /// 請求元寶返現狀態
        /// </summary>
        /// <param name="res1"></param>
        /// <param name="res2"></param>
        public static void ReqGoldIngotsBackStat(int res1 = 0, int res2 = 0)
        {
            HallModule.Singleton.SendMsg(new WPServer_UserGoldIngotsBackStatReq(res1, res2));
        }
        /// <summary>
        /// 請求領取元寶返現
        /// </summary>
        /// <param name="res1"></param>
        /// <param name="res2"></param>
        public static void ReqPickUpGoldIngotsBack(int res1 = 0, int res2 = 0)
        {
            HallModule.Singleton.SendMsg(new WPServer_UserPickUpGoldIngotsBackReq(res1, res2));
        }
        /// <summary>
        /// 註冊快速註冊
        /// </summary>
        /// <param name="tgid"></param>
        /// <param name="loginName"></param>
        /// <param name="nickName"></param>
        /// <param name="password"></param>
        /// <param name="sex"></param>
        /// <param name="idNumber"></param>
        /// <param name="realName"></param>
        public static void RegisterQuickly(string tgid, string loginName, string nickName, string password, bool sex = false, string idNumber = "", string realName = "")
        {
            HallModule.Singleton.DoTaskRegisterQuickly(tgid, loginName, nickName, password, sex, idNumber, realName);
        }
        /// <summary>
        /// 請求VIP配置表
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        public static void ReqVIPConfig(int param1 = 0, int param2 = 0)
        {
            HallModule.Singleton.SendMsg(new WPServer_VIPConfigReq(param1, param2));
        }
        /// <summary>
        /// 請求VIP領獎
        /// </summary>
        /// <param name="op"></param>
        public static void ReqVIPPrise(EM_VIP_PRISE_OP op, ushort gameId, int userId, int userData)
        {
            HallModule.Singleton.SendMsg(new WPServer_ReqVIPPrise(op, gameId, userId, userData));
        }
        /// <summary>
        /// 請求修改VIP昵稱
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="nickName"></param>
        /// <param name="opt"></param>
        public static void ReqModifyVIPNickName(uint userId, string nickName, int opt = 0)
        {
            HallModule.Singleton.SendMsg(new WPServer_VipModify_NickNameReq(userId, nickName, opt));
        }

        /// <summary>
        /// 請求發送小喇叭
        /// </summary>
        /// <param name="idMain"></param>
        /// <param name="idSub"></param>
        public static void ReqSayIcon(int idMain, int idSub = 0)
        {
            HallModule.Singleton.SendMsg(new WPServer_SayIconReq(idMain, idSub));
        }
        /// <summary>
        /// 請求競賽列表
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="gameId"></param>
        /// <param name="version"></param>
        public static void ReqMatchEntryTop(uint userId, ushort gameId, ushort version, string tgId)
        {
            HallModule.Singleton.SendMsg(new MatchSvr_MatchEntryTopReq(userId, gameId, version, tgId));
        }
        /// <summary>
        /// 請求子查詢
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="gameId"></param>
        /// <param name="parentId"></param>
        /// <param name="versionCode"></param>
        public static void ReqMatchEntrySub(uint userId, ushort gameId, uint parentId, string tgId, int versionCode = 2)
        {
            HallModule.Singleton.SendMsg(new MatchSvr_MatchEntrySubReq(userId, gameId, parentId, tgId, versionCode));
        }
        /// <summary>
        /// 請求狀態
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="entryId"></param>
        /// <param name="versionCode"></param>
        /// <param name="gameId"></param>
        public static void ReqMatchEntryStatus(uint userId, uint entryId, ushort versionCode, ushort gameId, string tgId)
        {
            HallModule.Singleton.SendMsg(new MatchSvr_MatchEntryStatusQuery(userId, entryId, versionCode, gameId, tgId));
        }

        /// <summary>
        /// 請求競賽詳情
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="entryId"></param>
        /// <param name="versionCode"></param>
        public static void ReqMatchDetail2(uint userId, uint entryId, ushort versionCode)
        {
            HallModule.Singleton.SendMsg(new MatchSvr_MatchDetailReq2(userId, entryId, versionCode));
        }
        /// <summary>
        /// 請求任務獎勵
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="gameId"></param>
        /// <param name="version"></param>
        /// <param name="reqType"></param>
        /// <param name="taskId">0代表全部領取,否則表示某個ID</param>
        public static void ReqTaskReward(uint userId, ushort gameId, ushort version, ushort needUrl, EM_REWARD_REQ_TYPE reqType, int taskId)
        {
            HallModule.Singleton.SendMsg(new WPServer_Task_Reward_Req(userId, gameId, version, needUrl, reqType, taskId));
        }
        /// <summary>
        /// 請求官方商城
        /// </summary>
        /// <param name="type"></param>
        /// <param name="channelNum"></param>
        /// <param name="iParam1"></param>
        public static void ReqShopStock(int type, int channelNum, string iParam1)
        {
            // The constructor takes iParam1 before channelNum, the reverse of this method's
            // parameter order.
            HallModule.Singleton.SendMsg(new WPServer_ShopStockReq(type, iParam1, channelNum));
        }

        public static void ReqShopBuyWithStrReq(int type, string userinfo, string carrier)
        {
            HallModule.Singleton.SendMsg(new WPServer_ShopBuyWithStrReq(type, userinfo, carrier));

        }

    }
}
