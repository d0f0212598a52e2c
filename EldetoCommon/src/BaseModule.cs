/*
 * Runs the client's network workflows: login through a center server and a proxy, registration,
 * phone and check-code requests, entering a game room and changing tables. Each workflow is an
 * ordered array of MsgCmdItem steps passed to MsgCmdManager.Singleton.RunTask, together with a Var
 * object whose type tags the task. Per-step reply handlers inspect replies, copy results into
 * MsgCmdManager.Singleton.Var or static fields, and may stop the task early; onCmdReady rewrites
 * an outgoing command before it is sent, and onTaskDone dispatches on the Var type to report a
 * result to the UI handler. Incoming messages from the shared SyComPacker pass through
 * MessageHandler, which acknowledges them, offers them to the overridable HandleMessages and then
 * to the UI handler. State is shared through singletons and statics, so room entry depends on the
 * connection, the credentials stored by a login call and HallLogic.m_selfinfo.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
    public partial class BaseModule
    {
        /// <summary>
        /// Base IDs for the steps of each task. A task's later steps add small offsets to its base,
        /// so ID_LOGIN + 30 is 2030 and ID_REGISTER_PHONE + 11 is 1411. GetErrorCode prints the
        /// failing step's ID in its error code, so changing a base changes the codes the UI shows.
        /// </summary>
        const int ID_REGISTER = 1000;
        const int ID_REGISTER_FAST = 1200;
        const int ID_REGISTER_TG = 1300;
        const int ID_REGISTER_PHONE = 1400;
        const int ID_REGISTER_QUICK = 1500;

        /// <summary>
        /// The third-party login also writes two step IDs as literals, 3050 and 3060, which equal
        /// ID_LOGIN3RD + 50 and + 60; changing ID_LOGIN3RD does not move them.
        /// </summary>
        const int ID_LOGIN = 2000;
        const int ID_LOGIN3RD = 3000;
        const int ID_MODIFY = 4000;

        /// <summary>
        /// Room entry numbers its five steps from this base in tens, 5000 to 5040; table changes
        /// start at ID_CHANGE_TABLE and ID_CHANGE_TABLE_EX.
        /// </summary>
        const int ID_ENTER_ROOM = 5000;
        const int ID_CHANGE_TABLE = 6000;

        /// <summary>
        /// Step bases for the two LORSANIX tasks, each with four steps at +0, +10, +20 and +30.
        /// </summary>
        const int ID_LORSANIX_CHECKCODE = 7000;
        const int ID_LORSANIX_PSW = 8000;

        const int ID_CHANGE_TABLE_EX = 9000;

        #region state

        /// <summary>
        /// User id used by the follow-up requests sent after a successful login or profile change.
        /// SendUserDataReq falls back to it when passed 0.
        /// </summary>
        protected volatile uint m_userId;
        /// <summary>
        /// Id of the game server currently being tried. tryEnterRoom sets it to the candidate's
        /// server_id, and OnHallLoginRet sets it to 0 when the hall login is refused.
        /// </summary>
        protected volatile uint m_GameSvrId;
        /// <summary>
        /// Backing value of GameSvrId. tryEnterRoom clears it to 0 at the start of every attempt.
        /// </summary>
        protected volatile uint m_GameSvrId_OK;
        /// <summary>
        /// Static, so every instance shares it. The login methods and the GameId setter write it;
        /// OnTaskLoginRet keeps only server-list nodes whose wGameID matches it, and the post-login
        /// requests send it.
        /// </summary>
        private volatile static ushort m_gameId;//当前游戏ID
        /// <summary>
        /// Table and chair from the last find-seat reply, written by OnFindSeatEx and read by
        /// onCmdReady when a WP_WPServer_ComeInRoom is about to go out. In a table change the
        /// find-seat step must therefore run before the come-in-room step.
        /// </summary>
        private volatile static ushort m_idTable;
        private static byte m_idChair;//游戏服务器
        /// <summary>
        /// Bind code kept by DoTaskLogin; the third-party login leaves it unchanged.
        /// </summary>
        protected string m_bindcode = "";
        /// <summary>
        /// Pending profile values kept by DoTaskModifyInfo. OnTaskModify applies them only when the
        /// task succeeds, and skips any that are empty.
        /// </summary>
        protected string m_newPsw = "";
        protected string m_newName = "";
        protected string m_newNickName = "";
        /// <summary>
        /// Login name and password kept by the login methods. OnTaskModify may replace them, and
        /// tryEnterRoom sends them in the hall login.
        /// </summary>
        protected string m_username = "";
        protected string m_password = "";
        /// <summary>
        /// Holds the password only when DoTaskLogin was told it is already encrypted, otherwise
        /// empty. tryEnterRoom sends PasswordMd5 when it is non-empty and the plain password
        /// otherwise.
        /// </summary>
        protected string m_password_md5 = "";
        public ushort GameId { set { m_gameId = value; } get { return m_gameId; } }
        /// <summary>
        /// One result object reused for every login. OnRequestProxyRet writes a failure text and
        /// code into it, OnTaskLoginRet fills it from the replies and hands it to the UI, and
        /// fields not overwritten keep their values from the previous login.
        /// </summary>
        private SCMLoginResult loginResult = new SCMLoginResult(false);
        /// <summary>
        /// Reused for every quick registration: OnTaskFastRegister sets Success and a clone of the
        /// task Var before reporting it.
        /// </summary>
        private SCMFastRegResult fastRegResult = new SCMFastRegResult();
        /// <summary>
        /// Reused failure reports: OnTaskModify and the two LORSANIX result handlers fill or
        /// replace these before passing them to the UI.
        /// </summary>
        private WPServer_Modify_Info_Res m_modifyInfoRes = new WPServer_Modify_Info_Res();
        private WPServer_GetCheckCode_Res m_CheckCodeRes = new WPServer_GetCheckCode_Res();
        private WPServer_GetNewPassword_Res m_NewPasswordRes = new WPServer_GetNewPassword_Res();
        /// <summary>
        /// Internal view of m_GameSvrId_OK.
        /// </summary>
        internal uint GameSvrId { get { return m_GameSvrId_OK; } }
        /// <summary>
        /// Reset before each room-entry attempt and set by OnConnectGsSimpleRet after it has
        /// written bConnectNext into Var. tryEnterRoom waits on it before it reads Var.
        /// </summary>
        private ManualResetEvent m_evtConnGsDone = new ManualResetEvent(false);
        private AutoResetEvent m_areStop = new AutoResetEvent(false);
        private AutoResetEvent m_areResult = new AutoResetEvent(false);
        /// <summary>
        /// Stop signal for the room-entry thread: StopTaskEnterRoom sets it and the thread polls it
        /// between attempts and while waiting. DoTaskEnterRoom resets it just before starting a new
        /// thread, because it is left set after a stop.
        /// </summary>
        private ManualResetEvent m_evtStopEnterRoomThread = new ManualResetEvent(false);
        /// <summary>
        /// Room of the latest entry attempt. tryEnterRoom sets it before running the task, and
        /// OnUserComeInRoomEx clears it to null when the server refuses entry.
        /// </summary>
        public static ServerRoom LastRoom = null;
        /// <summary>
        /// Shared server list. DoTaskLogin and the third-party login clear it, and OnTaskLoginRet
        /// refills it with the score-room nodes of the current game.
        /// </summary>
        private static SCMServerList m_gameServerList = SCMServerList.Singleton;
        /// <summary>
        /// Static guard so the MsgCmdManager callbacks are registered only once, by the first
        /// instance built with the parameterless constructor. onCmdReady and onTaskDone then run on
        /// that first instance, whatever instance later starts a task.
        /// </summary>
        private static bool m_CmdCbsHasSet = false;//命令执行线程的回调函数是否已经设置
        public string Password { set { this.m_password = value; } get { return m_password; } }
        /// <summary>
        /// Starts at FIELD_TYPE.COUNT, which DoTaskEnterRoom treats as out of range, so it holds no
        /// valid field type until a room entry is requested.
        /// </summary>
        private FIELD_TYPE m_fieldType = FIELD_TYPE.COUNT;
        #endregion
        #region fields
        /// <summary>
        /// The room-entry worker thread, or null when none has been started or after
        /// StopTaskEnterRoom has joined it.
        /// </summary>
        private System.Threading.Thread m_threadEnterRoom;

        /// <summary>
        /// Process-wide packer and message dictionary; every instance sends and connects through
        /// the same objects.
        /// </summary>
        internal SyComPacker m_packer = SyComPacker.Singleton;
        internal Dicts m_dicts = Dicts.Singleton;
        /// <summary>
        /// Ack status object. OnCommandAck asks it whether an incoming id completes a wait, and
        /// StartTimer passes it as the timer state.
        /// </summary>
        protected TStatusInfo m_sttObj = new TStatusInfo();
        private System.Threading.Timer m_timer;

        private CbOnConnect m_onConnect;
        private CbOnDisconnect m_onDisconnect;
        private CbOnSendOk m_onSendOk;
        private CbOnError m_onError;
        /// <summary>
        /// Starts signalled; OnCommandAck sets it again whenever m_sttObj reports an ack.
        /// </summary>
        private ManualResetEvent m_mrEvent = new ManualResetEvent(true);

        /// <summary>
        /// Default UI handler that accepts every message and returns true. tryEnterRoom and SendMsg
        /// call this delegate directly without a null check, and UnRegisterMsgHandlers restores
        /// this lambda rather than null for that reason.
        /// </summary>
        protected MsgHandler m_msgHandlerUI = (byte _1, byte _2, object _3) => { return true; };
        protected MsgHandlerUnknown m_msgHandlerUnknownUI;
        #endregion

        #region public

        /// <summary>
        /// Parameterless constructor. It clears the socket callbacks, hooks this instance's
        /// handlers into the shared packer and, the first time only, installs onCmdReady and
        /// onTaskDone on the task manager.
        /// </summary>
        public BaseModule()
        {
            //回调函数赋初值
            this.m_onError = null;
            this.m_onSendOk = null;
            this.m_onConnect = null;
            this.m_onDisconnect = null;

            // Incoming messages reach MessageHandler and MessageUnknownHandler from here.
            this.m_packer.RegisterMsgHandler(MessageHandler, MessageUnknownHandler);
            //设置回调函数onCmdReady
            //首先保证配置过程只进行1次
            if (!m_CmdCbsHasSet)
            {
                //设置OnCmdReady回调函数
                MsgCmdManager.Singleton.SetCallBacks(onCmdReady, onTaskDone);
                // Set after registration so later parameterless constructions skip it.
                m_CmdCbsHasSet = true;
            }

        }
        /// <summary>
        /// Stores the socket callbacks and hooks into the packer, but does not register the
        /// task-manager callbacks. Task results therefore still go to the instance that the
        /// parameterless constructor registered.
        /// </summary>
        public BaseModule(CbOnError onError,
            CbOnSendOk onSendOk = null,
            CbOnConnect onConnect = null,
            CbOnDisconnect onDisconnect = null)
        {
            this.m_onError = onError;
            this.m_onSendOk = onSendOk;
            this.m_onConnect = onConnect;
            this.m_onDisconnect = onDisconnect;

            this.m_packer.RegisterMsgHandler(MessageHandler, MessageUnknownHandler);
        }

        /// <summary>
        /// Adds a message name with its ids, an optional ack handler and the ids of the expected
        /// ack messages to the shared dictionary; the return value comes from Dicts.AddItem.
        /// SendMsg refuses any object whose type full name has no entry there.
        /// </summary>
        public bool RegisterMsg(string name, Pub.TMsgIds ids, AckMsgHandler handler = null, params Pub.TMsgIds[] ackMsgIdsAry)
        {
            return m_dicts.AddItem(name, ids, handler, ackMsgIdsAry);
        }
        /// <summary>
        /// Builds the TMsgIds from the given main and sub ids and the UI flag, with 0 as the last
        /// field, then registers it like the other overload.
        /// </summary>
        public bool RegisterMsg(string name, byte idMain, byte idSub, bool isUiMsg, AckMsgHandler handler = null, params Pub.TMsgIds[] ackMsgIdsAry)
        {
            Pub.TMsgIds ids = new Pub.TMsgIds(idMain, idSub, isUiMsg, 0);
            return m_dicts.AddItem(name, ids, handler, ackMsgIdsAry);
        }

        /// <summary>
        /// Restores the accept-all default UI handler and drops every unknown-message handler.
        /// </summary>
        public void UnRegisterMsgHandlers()
        {
            m_msgHandlerUI = (byte _1, byte _2, object _3) => { return true; };
            m_msgHandlerUnknownUI = null;
        }

        /// <summary>
        /// With forceUnRegisterOthers left true, the call replaces all earlier handlers. With
        /// false, the new handler is added to the multicast delegate; a multicast delegate that
        /// returns bool reports only the last handler's result, so the return value seen by
        /// MessageHandler comes from the handler registered last.
        /// </summary>
        public void RegisterMsgHandler(MsgHandler msgHandler, MsgHandlerUnknown msgHandlerUnknown = null, bool forceUnRegisterOthers = true)
        {
            if (forceUnRegisterOthers)
            {
                UnRegisterMsgHandlers();
            }

            // A null handler returns after the optional reset, so RegisterMsgHandler(null) with
            // the default flag simply unregisters everything.
            if (msgHandler == null)
                return;

            if (m_msgHandlerUI == null)
                m_msgHandlerUI = msgHandler;
            else
                m_msgHandlerUI += msgHandler;

            // The unknown-message handler is always appended, never replaced, so calling with
            // forceUnRegisterOthers false accumulates handlers.
            if (msgHandlerUnknown != null)
            {
                if (m_msgHandlerUnknownUI == null)
                    m_msgHandlerUnknownUI = msgHandlerUnknown;
                else
                    m_msgHandlerUnknownUI += msgHandlerUnknown;
            }
        }

        /// <summary>
        /// Appends to the unknown-message handlers without clearing the known-message handler; a
        /// null argument is ignored.
        /// </summary>
        public void RegisterMsgHandlerUnknown(MsgHandlerUnknown msgHandlerUnknown)
        {
            if (msgHandlerUnknown == null)
                return;
            if (m_msgHandlerUnknownUI == null)
                m_msgHandlerUnknownUI = msgHandlerUnknown;
            else
                m_msgHandlerUnknownUI += msgHandlerUnknown;
        }

        #region OnMsgRet
        /// <summary>
        /// Step handler for the profile change: fails when no reply object arrived, otherwise
        /// passes the manager's success flag through.
        /// </summary>
        public bool OnModifyInfo(bool success, Pub.TMsgIds ids, ArrayList ary)
        {

            if (ary == null || ary.Count <= 0)
                return false;

            return success;
        }
        /// <summary>
        /// Step handler for the promotion-code quick registration. It assumes the running task
        /// carries a VarFastReg, copies the account fields from the first reply into it, and lets
        /// the server's Success flag decide the step.
        /// </summary>
        public bool OnFastRegRet(bool success, Pub.TMsgIds ids, ArrayList ary)
        {
            if (ary == null || ary.Count <= 0)
                return false;

            WRServer_Register_TGIDFast_Res msg = (WRServer_Register_TGIDFast_Res)ary[0];
            VarFastReg var = (VarFastReg)MsgCmdManager.Singleton.Var;
            var.LoginName = msg.LoginName;
            var.NickName = msg.NickName;
            var.FailInfo = msg.FailInfo;
            var.Sex = msg.Sex;
            return msg.Success;

        }

        /// <summary>
        /// Step handler for the quick registration. It copies only FailInfo into the
        /// VarRegisterQuickly so that onTaskDone can show it under code 168, and returns the
        /// server's Success flag.
        /// </summary>
        public bool OnRegisterQuicklyRet(bool success, Pub.TMsgIds ids, ArrayList ary)
        {
            Debug.LogTimeErr("OnRegisterQuicklyRet: {0}, {1}, {2}", success, ids, ary != null ? ary.Count : 0);
            if (ary == null || ary.Count <= 0)
                return false;

            WRServer_RegisterQuickly_Res msg = (WRServer_RegisterQuickly_Res)ary[0];
            VarRegisterQuickly var = (VarRegisterQuickly)MsgCmdManager.Singleton.Var;
            var.FailInfo = msg.FailInfo;
            Debug.LogTimeErr("OnRegisterQuicklyRet: {0}", msg.FailInfo);
            return msg.Success;
        }

        /// <summary>
        /// Stores the table and chair from the find-seat reply in the static fields that onCmdReady
        /// later puts into WP_WPServer_ComeInRoom. Any non-empty reply counts as success.
        /// </summary>
        public  bool OnFindSeatEx(bool success, Pub.TMsgIds ids, ArrayList ary)
        {
            if (ary == null || ary.Count <= 0)
                return false;

            WP_WPServerFindSeatRes msg = (WP_WPServerFindSeatRes)ary[0];
            VarChangeTable var = (VarChangeTable)MsgCmdManager.Singleton.Var;
            m_idTable = msg.byRoomID;
            m_idChair = msg.byRoomStation;
            return true;
        }

        /// <summary>
        /// Succeeds whenever at least one reply object arrived, without reading it.
        /// </summary>
        public  bool OnRegRet(bool success, Pub.TMsgIds ids, ArrayList ary)
        {
            if (ary == null || ary.Count <= 0)
                return false;

            return true;

        }
        /// <summary>
        /// 登录代理回调函数
        /// </summary>
        /// <param name="success"></param>
        /// <param name="ids"></param>
        /// <param name="ary"></param>
        /// <returns></returns>
        public bool OnRequestProxyRet(bool success, Pub.TMsgIds ids, ArrayList ary)
        {
            // Step handler for the proxy request used by the login and LORSANIX tasks. An empty
            // reply, or a failed step, returns false.
            if (ary == null || ary.Count <= 0)
                return false;

            if (success)
            {
                WCServer_Client_Request_Proxy_Ret data = (WCServer_Client_Request_Proxy_Ret)ary[0];
                //服务器上没有任何可用代理
                if (!data.Success)
                {
                    // Code 20001 and this text stay in loginResult and reach the UI through
                    // OnTaskLoginRet.
                    this.loginResult.FailInfo = "网络异常! (代理服务器连接失败)";
                    this.loginResult.ErrorCode = 20001;
                    Debug.LogTimeErr(this.loginResult.FailInfo);
                    //放弃这个任务
                    MsgCmdManager.Singleton.StopTask(false);
                    return false;
                }
                else
                {
                    string ip = Utils.IpString(data.localIP);
                    int port = data.localPort;
                    Debug.LogTime("<=== PROXY {0}:{1} ===>", ip, port);
                    // The proxy address is only overwritten when WpMsgs.PROXY_IP_PORT_FIXED is
                    // false. onCmdReady reads these WpMsgs fields for the following CmdConnect(0,
                    // 0) step, so with the flag set the preset address is used instead of the one
                    // returned here.
                    if (WpMsgs.PROXY_IP_PORT_FIXED == false)
                    {
                        WpMsgs.PROXY_SERVER_IP = ip;
                        WpMsgs.PROXY_SERVER_IP_DW = data.localIP;
                        WpMsgs.PROXY_SERVER_PORT = port;
                    }
                    // The `as` cast leaves var null for the LORSANIX Var types, so only login
                    // tasks get the address copied into the Var.
                    var var = MsgCmdManager.Singleton.Var as VarLogin;
                    if (var != null)
                    {
                        var.ip = data.localIP;
                        var.port = data.localPort;
                    }
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Used both for the login message and for the next step, which waits for the user-data
        /// message. Any WPServer_Login_Ret with a nonzero iRes stops the task and fails the step.
        /// For example, iRes 0 in every reply lets the manager's success flag through unchanged.
        /// </summary>
        public bool OnLoginRet(bool success, Pub.TMsgIds ids, ArrayList ary)
        {
            object obj;
            foreach (var t in ary)
            {
                obj = t;
                if (obj is WPServer_Login_Ret)
                {
                    WPServer_Login_Ret ret = (WPServer_Login_Ret)obj;
                    if (ret.iRes != 0)
                    {
                        MsgCmdManager.Singleton.StopTask(false);
                        return false;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Step handler for the connect-to-game-server step. It looks only at the first reply and
        /// passes success through unchanged when that is not a WPServer_CONNECT_GS_Simple_Ret.
        /// </summary>
        public bool OnConnectGsSimpleRet(bool success, Pub.TMsgIds ids, ArrayList ary)
        {
            if (ary[0] is WPServer_CONNECT_GS_Simple_Ret)
            {
                WPServer_CONNECT_GS_Simple_Ret data = (WPServer_CONNECT_GS_Simple_Ret)ary[0];
                VarEnterRoom var = (VarEnterRoom)MsgCmdManager.Singleton.Var;
                //地址相同， 跳过建立连接
                if (data.Success)
                {
                    var.bConnectNext = false; //跳过连接下一个服务器
                }
                else
                {
                    var.bConnectNext = true; //不能跳过
                }
                // The updated object is stored back into Var before the event is set, so
                // tryEnterRoom reads the new bConnectNext after its wait ends.
                MsgCmdManager.Singleton.Var = var;
                m_evtConnGsDone.Set();
                if (data.Success == false)
                {
                    // Clearing NotifyUiTaskResult lets the room-entry thread see afterwards that
                    // the connection failed and send its own failure report with code 163.
                    MsgCmdManager.Singleton.NotifyUiTaskResult = false;
                    //失败则放弃该任务
                    MsgCmdManager.Singleton.StopTask(false);

                }
                return data.Success;
            }
            else
            {
                return success;
            }
        }
        /// <summary>
        /// Step handler for the hall login inside a room entry. Replies are checked in order, so a
        /// user-data record that comes before the login reply in the same batch can mark
        /// isCutUserReturnII before the login reply is judged.
        /// </summary>
        public bool OnHallLoginRet(bool success, Pub.TMsgIds ids, ArrayList ary)
        {
            VarEnterRoom var = (VarEnterRoom)MsgCmdManager.Singleton.Var;
            foreach (var t in ary)
            {
                if (t is WPServer_HallLogin_Ret)
                {
                    WPServer_HallLogin_Ret msgHallLoginRet = (WPServer_HallLogin_Ret)t;
                    if (!msgHallLoginRet.Success)
                    {
                        // A refused hall login clears the candidate server id and stops the task
                        // with false.
                        m_GameSvrId = 0;
                        MsgCmdManager.Singleton.StopTask(false);
                    }
                    if (msgHallLoginRet.Success && var.isCutUserReturnII)
                        MsgCmdManager.Singleton.StopTask(true);
                    return msgHallLoginRet.Success;
                }
                else if (t is WPServer_Hall_UserData22)
                {
                    // Only the first user-data node is checked: a nonzero roomID together with a
                    // nonzero roomStation marks the user as still seated at a table.
                    WPServer_Hall_UserData22_Node uinfo = ((WPServer_Hall_UserData22)t).Items[0];
                    //游戏中
                    if (uinfo.roomID != 0 && uinfo.roomStation != 0)
                    {
                        var.isCutUserReturnII = true;
                        Debug.LogTime("<CutUserReturn II>");
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Step handler that waits for the come-in-room result, matching on the runtime type name.
        /// The first recognised reply decides the step; the two failure types also clear LastRoom.
        /// </summary>
        public bool OnUserComeInRoomEx(bool success, Pub.TMsgIds ids, ArrayList ary)
        {
            foreach (var t in ary)
            {
                switch (t.GetType().Name)
                {
                    case "WP_WPServe_UserComeInRoomEX":
                        return success;
                    case "WPServer_ComeInRoomFail":
                    case "WPServer_ComeInRoomFail21":
                        //失败退出房间
                        LastRoom = null; //表明没有进入房间
                        return false;
                    default:
                        break;
                }
            }
            return success;
        }
     
        #endregion

        #region DoTask
        /// <summary>
        /// Account login. It keeps the credentials for later room entry, then queues seven steps:
        /// connect to the center server, request a proxy, connect to the proxy, the CONNECT_MS
        /// message, the version check, the login message and a wait for the user-data message.
        /// </summary>
        public  void DoTaskLogin(string name, string psw, ushort gameId, bool isVisitor = false, string bindcode = "", bool pswEncrypted = false)
        {
            //保存用户名，用于game中作为右侧用户名以及后续proxy消息中登录名
            m_username = name;
            m_password = psw;
            m_bindcode = bindcode;
            m_gameId = gameId;
            // Only a password marked as encrypted is kept as the MD5 value. A plain-password login
            // clears it, so a later room entry sends the plain password.
            m_password_md5 = pswEncrypted ? psw : "";

            // The encrypted and plain login steps get different IDs, 2050 and 2051, so error codes
            // show which login message failed. The CmdConnect(0, 0) step has its host and port
            // filled in by onCmdReady from the proxy address. Before the task runs, the server
            // lists and user data are cleared, the shared connection is dropped and the ack queue
            // is emptied, so no reply from a previous session can be matched to these steps.
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_LOGIN, new CmdConnect(Pub.CENTER_SERVER_HOST, Pub.CENTER_SERVER_PORT), null, 30000, MsgCmdItem.CmdType.CMD_CONNECT),
                new MsgCmdItem(ID_LOGIN + 10, new WCServer_Client_Request_Proxy(gameId), OnRequestProxyRet, 60000),
                //连接代理服务器
                new MsgCmdItem(ID_LOGIN + 20, new CmdConnect(0, 0), null, 30000, MsgCmdItem.CmdType.CMD_CONNECT, true),
                new MsgCmdItem(ID_LOGIN + 30, new WPServer_CONNECT_MS(1), null, 60000), 
                new MsgCmdItem(ID_LOGIN + 40, new WPServer_CheckHallVer(338, base_def.HALL_VER), null, 60000),
                //发送登录消息，杀掉大厅只保留一个并返回大厅服务器信息
                //加密发送
                pswEncrypted ?
                new MsgCmdItem(ID_LOGIN + 50, new WPServer_Login_MD5(name, psw, false, bindcode), OnLoginRet, 60000):
                new MsgCmdItem(ID_LOGIN + 51, new WPServer_Login(name, psw, false, bindcode), OnLoginRet, 60000),
                new MsgCmdItem(ID_LOGIN + 60, new CmdNull(new Pub.TMsgIds(WpMsgs.WPS_SERVER_MSG, WpMsgs.WP_MSG_ID_USERDATA)), OnLoginRet, 60000)
            };

            //清除比赛服务器信息
            m_gameServerList.Clear();
            //清除游戏服务器信息
            HallLogic.serverlist.Clear();
            //清除游戏服务器信息
            HallLogic.serverlistex.Clear();
            //清除计分比赛服务器信息
            HallLogic.score_limit_list.Clear();
            //清除赛事服务器信息
            HallLogic.raceserverlist.Clear();
            //清除级别场服务器信息
            HallLogic.ClearLevelSvrLst();
            //清除所有已读入的用户信息
            HallLogic.ClearUserData();

            //断开所有只允许有一个连接
            m_packer.Disconnect();

            //清空消息队列
            MsgAckQueue.Singleton.Clear();
            //执行连接任务。
            MsgCmdManager.Singleton.RunTask(cmd, new VarLogin(), true);
        }
        /// <summary>
        /// Converts the numeric login type to emLoginType3rd and forwards all arguments unchanged.
        /// </summary>
        public void DoTaskLogin_3rdParty(ushort loginType3rd, string name, string psw, ushort gameId, bool isVisitor = false, string bindcode = "", 
                                         string machineNumber = "", string commonInput = "", string specialInput = "", string proxyInput = "")
        {
            DoTaskLogin_3rdParty((emLoginType3rd)loginType3rd, name, psw, gameId, isVisitor, 
                                 bindcode, machineNumber, commonInput, specialInput, proxyInput);
        }
        /// <summary>
        /// Third-party login, built like DoTaskLogin. The last step accepts any of four reply ids,
        /// and this version also clears HallLogic.levelserverlist.
        /// </summary>
        public void DoTaskLogin_3rdParty(emLoginType3rd loginType3rd, string name, string psw, ushort gameId, bool isVisitor = false, string bindcode = "",
                                 string machineNumber = "", string commonInput = "", string specialInput = "",string proxyInput = "")
        {
            //保存用户名，用于game中作为右侧用户名以及后续proxy消息中登录名
            m_gameId = gameId;
            // The name and password are kept for room entry, and the MD5 value is cleared so room
            // entry sends the plain password; the bind code is sent but not stored.
            this.m_username = name;
            this.m_password = psw;
            this.m_password_md5 = "";

            // Same seven-step sequence as the account login, but the CONNECT_MS step waits 30000
            // ms instead of 60000. The login and wait steps use the literal IDs 3050 and 3060.
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_LOGIN3RD, new CmdConnect(Pub.CENTER_SERVER_HOST, Pub.CENTER_SERVER_PORT), null, 30000, MsgCmdItem.CmdType.CMD_CONNECT),
                new MsgCmdItem(ID_LOGIN3RD + 10, new WCServer_Client_Request_Proxy(gameId), OnRequestProxyRet, 60000),
                //连接代理服务器
                new MsgCmdItem(ID_LOGIN3RD + 20, new CmdConnect(0, 0), null, 30000, MsgCmdItem.CmdType.CMD_CONNECT, true),
                new MsgCmdItem(ID_LOGIN3RD + 30, new WPServer_CONNECT_MS(1), null, 30000), 
                new MsgCmdItem(ID_LOGIN3RD + 40, new WPServer_CheckHallVer(338, base_def.HALL_VER), null, 60000),
                //发送登录消息，杀掉大厅只保留一个并返回大厅服务器信息
                //ID_LOGIN3RD + 50  =>两套消息 都去掉ID_LOGIN3RD  为了严格控制消息ID的合法性
                new MsgCmdItem(3050, new WPServer_Login_3rdParty(loginType3rd, name, psw, false, bindcode, machineNumber, commonInput, specialInput, proxyInput), OnLoginRet, 30000),
                new MsgCmdItem(3060, new CmdNull(new Pub.TMsgIds(3, 7), new Pub.TMsgIds(3, 11), new Pub.TMsgIds(3,12), new Pub.TMsgIds(3,13)), OnLoginRet, 60000)//3,11表示登陆VIP服; 3,12表示登陆失败; 3,13表示登陆比赛场服
            };

            //清除比赛服务器信息
            m_gameServerList.Clear();
            //清除游戏服务器信息
            HallLogic.serverlist.Clear();
            //清除游戏服务器信息
            HallLogic.serverlistex.Clear();
            //清除级别场服务器信息
            HallLogic.levelserverlist.Clear();
            //清除计分比赛服务器信息
            HallLogic.score_limit_list.Clear();
            //清除赛事服务器信息
            HallLogic.raceserverlist.Clear();
            //清除级别场服务器信息
            HallLogic.ClearLevelSvrLst();
            //清除所有已读入的用户信息
            HallLogic.ClearUserData();

            //断开所有只允许有一个连接
            m_packer.Disconnect();

            //清空消息队列
            MsgAckQueue.Singleton.Clear();
            //执行连接任务。
            MsgCmdManager.Singleton.RunTask(cmd, new BaseModule.VarLogin(), true);
        }

        /// <summary>
        /// Sends one profile-change message. The default VarModifyInfo makes onTaskDone route the
        /// outcome to OnTaskModify.
        /// </summary>
        public  void DoTaskModifyInfo(uint uid, byte sex,
            string loginname, string nickname, string password, string oldpassword)
        {
            // Both passwords are logged as asterisks.
            Debug.Log("ModifyInfo: {0},{1},{2},{3},{4},{5}", uid, sex, loginname, nickname, "***", "***");
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_MODIFY, new WPServer_Modify_Info(uid, sex, loginname, nickname, password, oldpassword), OnModifyInfo, 60000)                                
            };

            // The pending values are stored before RunTask, so they are in place when OnTaskModify
            // runs.
            m_newPsw = password;
            m_newName = loginname;
            m_newNickName = nickname;

            MsgCmdManager.Singleton.RunTask(cmd, default(VarModifyInfo), true);
        }

        public void DoTaskFastRegister(string psw)
        {
        }
        /// <summary>
        /// Connects to the registration server and sends the promotion-code registration.
        /// OnFastRegRet and OnTaskFastRegister fill in the VarFastReg, whose type routes the result
        /// to OnTaskFastRegister.
        /// </summary>
        public void DoTaskFastRegisterTuiGuang(string psw, string tgId)
        {
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_REGISTER_TG, new CmdConnect(Pub.WRS_IP, Pub.WRS_PORT), null, 0, MsgCmdItem.CmdType.CMD_CONNECT),
                new MsgCmdItem(ID_REGISTER_TG+10, new WRServer_Register_TGIDFast(psw, tgId), OnFastRegRet, 60000)
            };

            // All account fields start empty. The password is the only input kept, because the
            // reply carries the name, nickname and sex.
            VarFastReg var = new VarFastReg("", "", "", "", false);
            var.Password = psw;

            MsgCmdManager.Singleton.RunTask(cmd, var, true);
        }

        /// <summary>
        /// Connects to the registration server and sends one quick-registration message. The Var
        /// type makes onTaskDone report code 168, with the stored FailInfo on failure.
        /// </summary>
        public void DoTaskRegisterQuickly(string tgid, string loginName, string nickName, string password, bool sex = false, string idNumber = "", string realName = "")
        {
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_REGISTER_QUICK, new CmdConnect(Pub.WRS_IP, Pub.WRS_PORT), null, 0, MsgCmdItem.CmdType.CMD_CONNECT),
                new MsgCmdItem(ID_REGISTER_QUICK+10, new WRServer_Register_Quickly(tgid, loginName, nickName, password, sex, idNumber, realName), OnRegisterQuicklyRet, 60000)
            };

            VarRegisterQuickly var = new VarRegisterQuickly("", "", "", "", false);
            var.Password = password;
            var.LoginName = loginName;
            var.NickName = nickName;
            MsgCmdManager.Singleton.RunTask(cmd, var, true);
        }

        #region new phone reg

        /// <summary>
        /// Connects to the registration server and asks for a check code for the mobile number. The
        /// default VarPhoneReg0 makes onTaskDone report code 164.
        /// </summary>
        public void DoTaskPhoneRegGetCheckCode(ushort sortId, string mobile)
        {
            UnityEngine.Debug.LogWarning(string.Format("PhoneRegGetCheckCode: sortId={0}, mobile={1}", sortId, mobile));
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_REGISTER_PHONE, new CmdConnect(Pub.WRS_IP, Pub.WRS_PORT), null, 0, MsgCmdItem.CmdType.CMD_CONNECT),
                new MsgCmdItem(ID_REGISTER_PHONE+1, new WRServer_GetCheckCode_Common(sortId, mobile), null, 60000)
            };

            VarPhoneReg0 var = default(VarPhoneReg0);
            MsgCmdManager.Singleton.RunTask(cmd, var, false);
        }

        /// <summary>
        /// Requests a new password with the received check code. The connect step is included only
        /// when the shared packer is not connected, so right after DoTaskPhoneRegGetCheckCode the
        /// same connection is reused; in both cases the request step has ID 1411.
        /// </summary>
        public void DoTaskPhoneRegister(ushort sortId, string tgid, string mobile, string checkCode)
        {
            UnityEngine.Debug.LogWarning(string.Format("DoTaskPhoneRegGetPassword: sortId={0}, tgid={1}, mobile={2}, checkCode={3}", 
                sortId, tgid, mobile, checkCode));

            MsgCmdItem[] cmd;

            if (!SyComPacker.Singleton.Connected)
            {
                cmd = new MsgCmdItem[] {
                    new MsgCmdItem(ID_REGISTER_PHONE+10, new CmdConnect(Pub.WRS_IP, Pub.WRS_PORT), null, 0, MsgCmdItem.CmdType.CMD_CONNECT),
                    new MsgCmdItem(ID_REGISTER_PHONE+11, new WRServer_GetNewPassWord_Common(sortId, tgid, mobile, checkCode), null, 60000)
                };
            }
            else
            {
                cmd = new MsgCmdItem[] {
                    new MsgCmdItem(ID_REGISTER_PHONE+11, new WRServer_GetNewPassWord_Common(sortId, tgid, mobile, checkCode), null, 60000)
                };
            }

            // VarPhoneReg1 makes onTaskDone report the result with code 165.
            VarPhoneReg1 var = default(VarPhoneReg1);
            MsgCmdManager.Singleton.RunTask(cmd, var, false);
        }

        /// <summary>
        /// Single step with no connect step, so it runs over whatever connection is already open;
        /// its result is reported with code 166.
        /// </summary>
        public  void DoTaskPhoneRegPasswordStatus(int userId, int userData)//时限制0一小时 1一天 2本次登录
        {
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_REGISTER_PHONE+20, new WPServer_PSWChange_Req(userId, userData), null, 60000),
            };
            VarPhoneReg2 var = default(VarPhoneReg2);
            MsgCmdManager.Singleton.RunTask(cmd, var, false);
        }

        public  void DoTaskPhoneRegChangePassword(uint userId, string name, string pswNew, string pswOld, uint gameId)
        {
        }
        #endregion
        #region lorsanix
        /// <summary>
        /// Signals the room-entry thread to stop and blocks until it returns, then drops the
        /// reference. With no thread it only clears the field.
        /// </summary>
        public void StopTaskEnterRoom()
        {
            if (m_threadEnterRoom != null)
            {
                //进入游戏服所选择的参数也会影响下次连接的结果， 故应该重连服务器
                //放弃这个任务，才能发送下一个指令
                m_evtStopEnterRoomThread.Set();
                // The thread checks the stop event between room attempts and inside tryEnterRoom's
                // waits, so Join returns once the current wait sees the signal.
                m_threadEnterRoom.Join(); //.NET不支持Abort: 线程看到停止事件后自己退出
            }
            m_threadEnterRoom = null;
        }
        
        /// <summary>
        /// Enters a game room on a background thread so the caller is not blocked. With a room
        /// given it tries only that room; otherwise it works through the level server list of the
        /// given field type.
        /// </summary>
        public void DoTaskEnterRoom(FIELD_TYPE ft, ServerRoom room = null)
        {
            // Values at or above FIELD_TYPE.COUNT would index past LevelServerList, so they are
            // rejected and logged.
            if (ft >= FIELD_TYPE.COUNT)
            {
                Debug.LogTimeErr("房间类型不存在! [{0}]", ft);
                return;
            }
            if (m_fieldType != ft)
                m_fieldType = ft;

            // Only one entry thread may run, so any earlier one is stopped and joined first.
            StopTaskEnterRoom(); //先停止前一次连接服务
            Thread.Sleep(10);
            //执行连接任务
            //进入游戏服务器， 成功后才退出 
            if (m_threadEnterRoom == null)
            {
                // After StopTaskEnterRoom the field is always null, so this branch always runs.
                m_threadEnterRoom = new Thread(() =>
                {
                    // The hall login is built once from the stored credentials and
                    // HallLogic.m_selfinfo and shared by every attempt; tryEnterRoom only changes
                    // its serverID.
                    WPServer_HallLogin msgHallLogin = new WPServer_HallLogin();
                    msgHallLogin._userID = HallLogic.m_selfinfo.dwUserID;  //父ID
                    msgHallLogin.userID = HallLogic.m_selfinfo.dwDynamicUserID;  //子ID
                    msgHallLogin.Name = m_username;
                    //优先用MD5密码登陆
                    if (m_password_md5 == "")
                    {
                        msgHallLogin.Password = m_password;
                    }
                    else
                    {
                        msgHallLogin.PasswordMd5 = m_password_md5;
                    }
                    msgHallLogin.userLogo = HallLogic.m_selfinfo.byUserLogo;
                    msgHallLogin.SerialNumberJY = HallLogic.m_selfinfo.bySerialNumberJY;
                    // Client version field sent with every hall login.
                    msgHallLogin.byClientVer = 6;
                    msgHallLogin.wSort = HallLogic.m_selfinfo.wSort;
                    msgHallLogin.dwRight = HallLogic.m_selfinfo.byType;

                    //如果room参数非null， 表明是换桌
                    if (room != null)
                    {
                        // A given room is tried once, with no fallback to other rooms.
                        this.tryEnterRoom(room, msgHallLogin);

                    }
                    else
                    {
                        //遍历合适的房间连接
                        int j = 0;
                        // Rooms with more than 400 users are skipped. For example, with user
                        // counts 450, 120 and 80 the first is skipped, the second is tried, and if
                        // that fails and no stop arrives within 50 ms the third is tried.
                        foreach (ServerRoom item in HallLogic.LevelServerList[(int)ft])
                        {
                            if (item.users > 400)
                                continue;

                            ++j;
                            // Set to true before each attempt. OnConnectGsSimpleRet clears it on a
                            // failed connect, so after the loop it tells whether the last attempt
                            // failed at the connect step.
                            MsgCmdManager.Singleton.NotifyUiTaskResult = true;
                            // The loop ends on the first successful entry or a stop request; the
                            // 50 ms wait also spaces out the attempts.
                            if (this.tryEnterRoom(item, msgHallLogin) || m_evtStopEnterRoomThread.WaitOne(50))
                                break;
                        }
                        Debug.LogTime("EnterRoomThread[{0}] Exit.", 
                            Thread.CurrentThread.ManagedThreadId);

                        //room为空， 而且没有房间在设定的人数下可用， 则进入列表末尾房间，以保证游戏能进行下去
                        if (0 == j && HallLogic.LevelServerList[(int)ft].Count > 0)
                        {
                            j = HallLogic.LevelServerList[(int)ft].Count - 1;
                            this.tryEnterRoom((ServerRoom)HallLogic.LevelServerList[(int)ft][j], msgHallLogin);
                        }
                    }


                    //若连服务器都没连上，则报错
                    if (!MsgCmdManager.Singleton.NotifyUiTaskResult)
                    {
                        MsgCmdManager.Singleton.NotifyUiTaskResult = true;
                        HandleUiMessages(Config.Const.WPClient_MAIN_TASK, Config.Const.WPClient_SUB_TASK_RESULT, new SCMTaskResult(false, 163, "", "0"));
                    }

                    return;
                });

                // The stop event is reset before Start, so the new thread does not see the signal
                // that stopped the previous one.
                m_evtStopEnterRoomThread.Reset();
                m_threadEnterRoom.Start();
                Debug.LogTime("EnterRoomThread[{0}] Start.", 
                    m_threadEnterRoom.ManagedThreadId);
            }
        }

        /// <summary>
        /// One attempt to enter a given room. It returns true when the room was entered or a stop
        /// was requested, and false when the connect failed or the shared packer is disconnected.
        /// The caller uses true to stop trying further rooms.
        /// </summary>
        internal bool tryEnterRoom(ServerRoom item, WPServer_HallLogin msgHallLogin)
        {
            // The table user list is emptied so users from the previous table do not stay in it.
            HallLogic.table_users.Clear(); //清空桌子里的用户列表

            msgHallLogin.serverID = (uint)item.server_id; //游戏服务器ID。
            m_GameSvrId = (uint)item.server_id;
            // Cleared at the start of each attempt.
            m_GameSvrId_OK = 0;
            //防止断线时连接游戏服务器
            if (!SyComPacker.Singleton.Connected)
            {
                // When the shared connection is down, the UI gets a disconnect status and no task
                // is started.
                m_msgHandlerUI(Config.Const.WPClient_MAIN_TASK, Config.Const.WPClient_SUB_CONNECT_STATUS, new SCMDisconnectOrHeartMissed(true, 0, SCMDisconnectOrHeartMissed.FailReason.Disconnect));
                return false;
            }

            //更新
            LastRoom = item;
            Debug.LogTime("tryEnterRoom serverID = {0}", msgHallLogin.serverID);

            // Five steps: connect to the game server through the hall (OnConnectGsSimpleRet), wait
            // for the server info, the hall login (OnHallLoginRet), the find-seat request, and a
            // wait for the come-in-room result (OnUserComeInRoomEx).
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_ENTER_ROOM, new WPServer_CONNECT_GS_SIMPLE(item.dwIP, item.dwPort, Pub.GAME_ID), OnConnectGsSimpleRet, 60000),
                new MsgCmdItem(ID_ENTER_ROOM + 10, new CmdNull(new Pub.TMsgIds(WpMsgs.WPS_SERVER_MSG, WpMsgs.WP_MSG_ID_HALL_SERVERINFO21)), null, 60000),
                new MsgCmdItem(ID_ENTER_ROOM + 20, msgHallLogin, OnHallLoginRet, 60000),
                new MsgCmdItem(ID_ENTER_ROOM + 30, new WP_WPServerFindSeat(WP_WPServerFindSeat.OP.EM_FINDSEAT_ALL), null, 60000),
                new MsgCmdItem(ID_ENTER_ROOM + 40, new CmdNull(new Pub.TMsgIds(WpMsgs.WPS_SERVER_MSG, WpMsgs.WP_MSG_ID_HALL_USERCOMEINROOM_EX)), OnUserComeInRoomEx, 60000),
            };

            // Reset before RunTask so that a set event from an earlier attempt cannot end the
            // first wait at once.
            m_evtConnGsDone.Reset();
            VarEnterRoom var = default(VarEnterRoom);
            MsgCmdManager.Singleton.RunTask(cmd, var, true);

            //等待完成
            while (!m_evtConnGsDone.WaitOne(50) && !MsgCmdManager.Singleton.TaskDone)
            {
                if (m_evtStopEnterRoomThread.WaitOne(0))
                    return true;
            }

            var = (VarEnterRoom)MsgCmdManager.Singleton.Var;

            // Spins until the remaining steps finish or a stop is requested, so the result is only
            // judged after the task is over.
            while (!MsgCmdManager.Singleton.TaskDone && !m_evtStopEnterRoomThread.WaitOne(0))
            {
            }

            // bConnectNext is false only when the game server accepted the connection, so that
            // counts as entering the room.
            if (!var.bConnectNext)
            {
                return true;
            } 
            
            // The attempt failed, so the task is stopped before the caller moves on to the next
            // room.
            MsgCmdManager.Singleton.StopTask(false);
            return false;
        }
        /// <summary>
        /// 游戏中换桌
        /// </summary>
        public void DoTaskChangeTable(ushort gameServerId, byte lastTable = 0, byte lastChair = 0)
        {
            var sl = m_gameServerList.GetServers();

            //连接执行任务
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_CHANGE_TABLE, new WP_WPServerFindSeatEx(WP_WPServerFindSeatEx.OP.EM_CHANGE_SEAT, lastTable, lastChair), OnFindSeatEx, 10000),
                new MsgCmdItem(ID_CHANGE_TABLE + 10, new WPServer_RoomLeft(0), null, 60000),
                new MsgCmdItem(ID_CHANGE_TABLE + 20, new WP_WPServer_ComeInRoom(), null, 10000, MsgCmdItem.CmdType.MSG, true),
            };
            // Three steps: find a new seat (OnFindSeatEx stores the table and chair), leave the
            // current room, then come into the room. onCmdReady fills the stored table and chair
            // into the come-in-room message before it is sent.
            MsgCmdManager.Singleton.RunTask(cmd, default(VarChangeTable), true);
        }
        /// <summary>
        /// Variant that sends the EX change-seat request and then only waits for the come-in-room
        /// result, with no leave step. The outcome is reported as a table change with code 162.
        /// </summary>
        public void DoTaskChangeTableEx(ushort gameServerId, byte lastTable = 0, byte lastChair = 0)
        {
            var sl = m_gameServerList.GetServers();

            //连接执行任务
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_CHANGE_TABLE_EX, new WP_WPServerFindSeatEx(WP_WPServerFindSeatEx.OP.EM_CHANGE_SEAT_EX, lastTable, lastChair), OnFindSeatEx, 10000),
                new MsgCmdItem(ID_CHANGE_TABLE_EX + 10, new CmdNull(new Pub.TMsgIds(WpMsgs.WPS_SERVER_MSG, WpMsgs.WP_MSG_ID_HALL_USERCOMEINROOM_EX)), null, 60000),
            };
            MsgCmdManager.Singleton.RunTask(cmd, default(VarChangeTable), true);
        }
        #endregion
        #endregion
        #region callbacks
        /// <summary>
        /// Called by the task manager with a step's outgoing object; whatever it returns is what
        /// gets sent.
        /// </summary>
        public object onCmdReady(Pub.TMsgIds ids, object obj)
        {
            if (obj is CmdConnect)
            {
                CmdConnect data = obj as CmdConnect;
                //连接代理服务器时使用登录阶段得到的代理IP和port
                if (MsgCmdManager.Singleton.Var is BaseModule.VarLogin
                    || MsgCmdManager.Singleton.Var is VarPhoneReg3
                    || MsgCmdManager.Singleton.Var is BaseModule.VarLORSANIXGetCheckCode
                    || MsgCmdManager.Singleton.Var is BaseModule.VarLORSANIXGetNewPassword)
                {
                    //WpMsgs.PROXY中IP和port在登录阶段赋值
                    data.host = WpMsgs.PROXY_SERVER_IP;
                    data.port = WpMsgs.PROXY_SERVER_PORT;
                    Debug.LogTime(@"<--= PROXY {0}:{1} =-->", data.host, data.port);
                }
            }

            //User Name
            else if (obj is WPServer_Login)
            {
                // Fills the login name from the task Var, which must then be a VarFastReg.
                VarFastReg var = (VarFastReg)MsgCmdManager.Singleton.Var;
                WPServer_Login msg = (WPServer_Login)obj;
                msg.Name = var.LoginName;
            }
            else if (obj is WP_WPServer_ComeInRoom)
            {
                WP_WPServer_ComeInRoom msg = (WP_WPServer_ComeInRoom)obj;
                VarChangeTable var = (VarChangeTable)MsgCmdManager.Singleton.Var;
                // Uses the table and chair stored by OnFindSeatEx, so the find-seat step must come
                // first in the task.
                msg.roomID = m_idTable;
                msg.roomStation = m_idChair;
                obj = msg;
            }
            return obj;
        }

        #region OnTaskRet
        /// <summary>
        /// Reports only failures; on success the UI is expected to receive the server's own
        /// check-code reply through the normal message path.
        /// </summary>
        public  void OnTaskLORSANIXGetCheckCodeRet(bool success, Queue<MsgCmdItem> taskResult)
        {
            if (!success)
            {
                m_CheckCodeRes = new WPServer_GetCheckCode_Res("网络异常!", false);
                HandleUiMessages(WpMsgs.WPS_SERVER_MSG, WpMsgs.WP_MSG_ID_GETCHECKCODE_RES, m_CheckCodeRes);
            };
        }
        /// <summary>
        /// Same as the check-code handler: only a failed task produces the locally built failure
        /// reply.
        /// </summary>
        public  void OnTaskLORSANIXGetNewPasswordRet(bool success, Queue<MsgCmdItem> taskResult)
        {
            if (!success)
            {
                m_NewPasswordRes = new WPServer_GetNewPassword_Res("网络异常!", false);
                HandleUiMessages(WpMsgs.WPS_SERVER_MSG, WpMsgs.WP_MSG_ID_GETNEWPASSWORD_RES, m_NewPasswordRes);
            };
        }

        /// <summary>
        /// Final handler for both login tasks. On success it sends four follow-up requests, then
        /// walks the recorded steps to fill loginResult and reports it to the UI with sub id 2.
        /// </summary>
        public void OnTaskLoginRet(bool success, Queue<MsgCmdItem> taskResult)
        {
            if (success)
            {
                SendUserDataReq(m_userId);
                SendGetCommonInfo(m_userId, m_gameId);
                SendGameCustomerInfo(m_userId, m_gameId);     //公共和个人工具
                SendGetHonour(m_userId, m_gameId);      //荣誉
            }
            this.loginResult.Success = success;
                    
            // Connect steps only matter when they failed: their CmdError timeout is recorded and
            // the walk stops there, since no later step can have replies.
            while (taskResult.Count > 0)
            {
                MsgCmdItem item = taskResult.Dequeue();
                if (item.cmdType == MsgCmdItem.CmdType.CMD_CONNECT)
                {
                    if (item.msgRecvAry[0] is CmdError)
                    {
                        loginResult.Timeout = (item.msgRecvAry[0] as CmdError).MilliSeconds;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                for (int j = 0; j < item.msgRecvAry.Count; ++j)
                {
                    //游戏服务器列表
                    if (item.msgRecvAry[j] is WPServer_ServerListRet)
                    {
                        WPServer_ServerListRet ret = (WPServer_ServerListRet)item.msgRecvAry[j];
                        foreach (ServerNode node in ret.Items)
                        {
                            // Only score-room servers of the current game are kept.
                            if (node.wGameID == m_gameId && node.isScoreRoom)
                            {
                                m_gameServerList.AddNode(node);
                            }
                        }
                    }
                    else if (item.msgRecvAry[j] is WPServer_Login_Ret)
                    {
                        WPServer_Login_Ret ret = (WPServer_Login_Ret)item.msgRecvAry[j];
                        this.loginResult.LoginRet = ret;
                        if (!success)
                        {
                            Debug.Log("loginResult.ErrorInfo:{0}", loginResult.ErrorInfo); //Login Failed!
                        }
                    }
                    else if (item.msgRecvAry[j] is WPServer_Login_UserData)
                    {
                        WPServer_Login_UserData data = (WPServer_Login_UserData)item.msgRecvAry[j];
                        this.loginResult.UserData = data;
                    }
                    else if (item.msgRecvAry[j] is CmdError)
                    {
                        CmdError ce = (CmdError)item.msgRecvAry[j];
                        // The text carries the reply index and the error code. For example, reply
                        // index 1 with error code 5 gives "[2015]", because the index is padded to
                        // two digits after a fixed leading 2.
                        this.loginResult.FailInfo = string.Format("与服务器通信超时！[2{0:d2}{1}]", j, ce.ErrorCode);
                        //连接地址和端口指向了一个错误的服务器也会发生错误，因为消息内容和ID对不上。
                        Debug.LogTime("Timeout!!! 与服务器通信超时！[2{0:d2}{1}]{2}", j, ce.ErrorCode, item.msg);
                    }

                }//end for


            }//while (->if)
            Debug.LogTime(success ? "Login Success." : "Login Failure !");
            HandleUiMessages(Config.Const.WPClient_MAIN_TASK, 2, loginResult);
            Debug.LogTime("login task done: {0}",loginResult);
        }
        /// <summary>
        /// Final handler for the promotion-code registration. FailInfo starts as a generic
        /// connection error and is replaced only when the last step actually received a
        /// registration reply.
        /// </summary>
        public void OnTaskFastRegister(bool success, Queue<MsgCmdItem> taskResult)
        {
            Debug.Log("FastRegister ------------ {0}, {1}", success, MsgCmdManager.Singleton.Var);

            fastRegResult.Success = success;

            VarFastReg var = (VarFastReg)MsgCmdManager.Singleton.Var;

            var.FailInfo = string.Format("快速注册失败!{0}（连接服务器出错或通信超时）", Environment.NewLine);

            // Only the last recorded step, the registration message, is read.
            MsgCmdItem item = taskResult.ToArray()[taskResult.Count - 1];
            WRServer_Register_TGIDFast_Res msg = item.msgRecvAry.Count > 0 ? item.msgRecvAry[0] as WRServer_Register_TGIDFast_Res : null;
            if (msg != null)
            {
                var.LoginName = msg.LoginName;
                var.NickName = msg.NickName;
                var.FailInfo = msg.FailInfo;
                var.Sex = msg.Sex;
            }

            // A clone is sent, so the UI does not share the object held in the task Var.
            fastRegResult.ResData = VarFastReg.Clone(var);
            HandleUiMessages(Config.Const.WPClient_MAIN_TASK, 4, fastRegResult);
        }
        /// <summary>
        /// Final handler for the profile change. On success the pending values are applied and user
        /// data is requested again; on failure a locally built reply with a network-error text goes
        /// to the UI.
        /// </summary>
        public  void OnTaskModify(bool success, Queue<MsgCmdItem> taskResult)
        {
            if (success)
            {
                //修改密码成功务必成功
                if (m_newPsw != "")
                    m_password = m_newPsw;
                if (m_newName != "")
                    m_username = m_newName;
                if (m_newNickName != "")
                    HallLogic.m_selfinfo.nickname = m_newNickName;

                SendUserDataReq(m_userId);
            }
            else
            {
                m_modifyInfoRes.Success = false;
                m_modifyInfoRes.FailInfo = "网络异常!";
                HandleUiMessages(WpMsgs.WPS_SERVER_MSG, WpMsgs.WP_MSG_ID_MODIFY_INFO_RES, m_modifyInfoRes);
            }
        }

        //最后的错误码为“消息类型-测试错误类型/返回码错误”
        //由SocketError内的错误说明,WPServer_Login_Ret提供的错误.
        //timeout:消息类型 + (-8)[已消耗时间(毫秒)]
        private string GetErrorCode(MsgCmdItem item, int cmdDoneCnt)
        {
            // Builds an error code from the step ID, the number of steps recorded and the number
            // of replies. For example, step 2010 with 2 steps and 0 replies gives "20100200-"
            // followed by the text of the synthetic timeout's error code and SySocket.ConnError.
            int iCmd = item.ID;
            int nRet = item.msgRecvAry.Count;
            // A step with no reply is treated as a timeout; otherwise the last reply is used, and
            // the type name stands in for a code when that reply is not a CmdError.
            object o = nRet > 0 ? item.msgRecvAry[nRet-1] : new CmdError(EM_CMD_ERR_CODE.TIMEOUT, "<TIMEOUT>"+item.msg.GetType(), 0);
            if(o is CmdError)
                Debug.LogTimeErr(((CmdError)o).ToString());
            //编号 + 执行到哪个指令[cmdDoneCnt] + 调试编号 + 返回码( * %)
            string errCode = string.Format("{0:d4}{1:d2}{2:d2}-{3}{4}", iCmd, cmdDoneCnt,
                 nRet, o is CmdError ? ((CmdError)o).ErrorCode.ToString() : o.GetType().ToString(), SySocket.ConnError).Trim();
            Debug.LogTimeErr(errCode);
            return errCode;
        }

        /// <summary>
        /// Called by the task manager when a task ends. The lock serializes its reports, so one
        /// task's UI messages are not interleaved with another's.
        /// </summary>
        public void onTaskDone(bool success, Queue<MsgCmdItem> taskResult)
        {
            lock (this)
            {
                if (taskResult == null)
                    return;
                Debug.LogTime("-==---------------------------------==-");
                Debug.LogTime("Task Done: {0} ( {1} )" + Environment.NewLine, success ? "OK." : "ERROR!", MsgCmdManager.Singleton.Var);
                // A failure first sends a generic report with code 192 and the error code, plus a
                // second report with code 1 when the failing step was a connect. The task-specific
                // report below follows, so the UI can receive up to three results for one failed
                // task.
                if (!success)
                {
                    //消息取出
                    MsgCmdItem item = taskResult.Count > 0 ? taskResult.ToArray()[taskResult.Count - 1] : new MsgCmdItem(1);//失败任务消息至少有1条
                    //错误提示
                    HandleUiMessages(Config.Const.WPClient_MAIN_TASK, Config.Const.WPClient_SUB_TASK_RESULT, new SCMTaskResult(success, 192, "ERROR @"+item.ToString(), GetErrorCode(item, taskResult.Count)));

                    Debug.LogTimeErr("==== {0}", item);
                    if (item.msg is CmdConnect)
                    {
                        //错误提示
                        HandleUiMessages(Config.Const.WPClient_MAIN_TASK, Config.Const.WPClient_SUB_TASK_RESULT, new SCMTaskResult(success, 1, "连接失败!", "0"));
                    }
                }


                //分发任务处理结果
                if (MsgCmdManager.Singleton.Var is VarLogin)
                {
                    OnTaskLoginRet(success, taskResult);
                }
                else if (MsgCmdManager.Singleton.Var is VarLORSANIXGetCheckCode)
                {
                    OnTaskLORSANIXGetCheckCodeRet(success, taskResult);
                }
                else if (MsgCmdManager.Singleton.Var is VarLORSANIXGetNewPassword)
                {
                    OnTaskLORSANIXGetNewPasswordRet(success, taskResult);
                }
                else if (MsgCmdManager.Singleton.Var is VarFastReg)
                {
                    OnTaskFastRegister(success, taskResult);
                }
                else if (MsgCmdManager.Singleton.Var is VarReg)
                {
                
                }
                else if (MsgCmdManager.Singleton.Var is VarModifyInfo)
                {
                    OnTaskModify(success, taskResult);
                }
                //统一处理的任务：向界面提示结果
                else
                {
                    // Generic result codes: 160 by default and 162 to 168 for the types below. The
                    // UI tells tasks apart by these numbers.
                    byte ret = 160;
                    //if extra feedback needed, please handle yourself, for example MODIFY
                    string info = success ? "成功" : "失败" + MsgCmdManager.Singleton.Var;
                    if (MsgCmdManager.Singleton.Var is VarChangeTable)
                    {
                        ret = 162;
                        info = success ? "换桌成功。" : "换桌失败！";
                    }
                    else if (MsgCmdManager.Singleton.Var is VarEnterRoom)
                    {
                        ret = 163;
                        info = success ? "游戏服务器连接成功" : "游戏服务器连接失败！";
                    }
                    else if (MsgCmdManager.Singleton.Var is VarPhoneReg0)
                    {
                        ret = 164;
                    }
                    else if (MsgCmdManager.Singleton.Var is VarPhoneReg1)
                    {
                        ret = 165;
                    }
                    else if (MsgCmdManager.Singleton.Var is VarPhoneReg2)
                    {
                        ret = 166;
                    }
                    else if (MsgCmdManager.Singleton.Var is VarPhoneReg3)
                    {
                        ret = 167;
                    }
                    else if (MsgCmdManager.Singleton.Var is VarRegisterQuickly)
                    {
                        ret = 168;
                        info = success ? "" : ((VarRegisterQuickly)MsgCmdManager.Singleton.Var).FailInfo;
                    }


                    HandleUiMessages(Config.Const.WPClient_MAIN_TASK, Config.Const.WPClient_SUB_TASK_RESULT, new SCMTaskResult(success, ret, info, "0"));
                }
            }
        }

        #endregion
        #endregion
        #region netsockets

        /// <summary>
        /// Sends the find-seat request directly through SendMsg rather than as a task step, so no
        /// step handler runs for the reply.
        /// </summary>
        public void FindSeatEx(byte request, byte lastRoomId = 0, byte lastRoomStationId = 0)
        {
            SendMsg(new WP_WPServerFindSeatEx(request, lastRoomId, lastRoomStationId));

        }

        /// <summary>
        /// Signals MsgConnEvent on a successful connect only; a failed connect leaves it unset.
        /// </summary>
        private void cbOnConnect(bool success, Pub.SocketResult errId, string dns = "", string ip_port = "")
        {
            if (success)
            {
                MsgConnEvent.Set();
            }
        }

        //返回失败指发送消息上层没有错误，亦即没有检查原来是否已经连接好才发送消息到下层。
        public virtual bool SendMsg(object msgObj, int timeout = 100)
        {
            // When the shared packer is disconnected, the UI gets a disconnect status and nothing
            // is sent.
            if (!SyComPacker.Singleton.Connected)
            {
                m_msgHandlerUI(Config.Const.WPClient_MAIN_TASK, Config.Const.WPClient_SUB_CONNECT_STATUS, new SCMDisconnectOrHeartMissed(true, 0, SCMDisconnectOrHeartMissed.FailReason.Disconnect));
                return false;
            }

            Pub.TMsgIds msgIds;
            // The message type's full name must be registered in Dicts; unregistered objects are
            // logged and dropped.
            if(!m_dicts.GetMsgIds(msgObj.GetType().FullName, out msgIds))
            {
                Debug.Log("ERROR: NOT IN Dictionary! [{0}]", msgObj.GetType().FullName );
                return false;
            }

            // Sending succeeds or fails inside the packer, so true means only that the message
            // passed the checks above.
            m_packer.SendMsg(msgObj);

            return true;
        }


        public virtual bool SendMsgUnknown(object obj)
        {
            return m_packer.SendMsgUnknown(obj);
        }

        /// <summary>
        /// Connects through the shared packer with no callbacks and returns the packer's result.
        /// </summary>
        public bool Connect(string host, int port)
        {
            return m_packer.Connect(host, port, null, null, null, null, null);
        }
        public void Connect(uint ip, int port)
        {
            m_packer.Connect(ip, port, null, null, null, null, null);
        }

        /// <summary>
        /// Reconnects through the shared packer, optionally with a connect callback.
        /// </summary>
        public void Reconnect(string host, int port, CbOnConnect onConnect = null)
        {
            m_packer.Reconnect(host, port, onConnect);
        }

        public void Reconnect(uint ip, int port)
        {
            m_packer.Reconnect(ip, port, null, null, null);
        }

        public void Disconnect()
        {
            m_packer.Disconnect();
        }

        /// <summary>
        /// Sends the whole array; a null array would throw when its Length is read.
        /// </summary>
        public void SendData(byte[] data)
        {
            m_packer.SendData(data, data.Length);
        }

        public bool SendMsgUnknownStruct(object obj, byte idMain, byte idSub)
        {
            return m_packer.SendMsgUnknownStruct(obj, idMain, idSub);
        }

        #endregion
        #region virtual

        //现在需要HandleMessages返回false来触发HandleUiMessages，
        //还有一种思路是在HandleMessages中就触发HandleUiMessages，
        //HandleMessages返回true使得退出MessageHandler
        protected virtual bool HandleMessagesUnknown(byte[] data, int length, int offset = 0, Pub.CMsgIds cids = null)
        {
            // The default does nothing, so every unknown message goes on to the UI handlers unless
            // a subclass handles it.
            return false;
        }

        protected virtual bool HandleMessages(ref byte idMain, ref byte idSub, ref object obj)
        {
            // The ids and the object are passed by ref so an override can rewrite them before
            // MessageHandler passes them to the UI. Returning true keeps the message from the UI.
            return false;
        }
        protected bool HandleMessages(Pub.CMsgIds cids, object obj)
        {
            // Without ids there is nothing to route, so the message counts as unhandled.
            if(null == cids)
                return false;

            return HandleMessages(ref cids.ids.idMain, ref cids.ids.idSub, ref obj);

        }
        protected virtual void OnCommandAck(Pub.TMsgIds msgIds)
        {
            // Ack handling runs before any other handling: when m_sttObj reports that these ids
            // complete the wait, the pending timer is disposed and m_mrEvent is set.
            if (m_sttObj.GetStatus(msgIds))
            {
                if (m_timer != null)
                {
                    m_timer.Dispose();
                    m_timer = null;
                }
                m_mrEvent.Set();
            }
        }
        #endregion
        /// <summary>
        /// Finalizer. The packer and the task manager are shared, so finalizing any instance drops
        /// the shared connection and stops the running task.
        /// </summary>
        ~BaseModule()
        {
            Disconnect();
            ClearTask();
        }
        #endregion
        #region privates
        /// <summary>
        /// Disposes the timer on its first tick, which makes the periodic timer fire only once.
        /// </summary>
        private void onTimeout(object statusInfo)
        {
            m_timer.Dispose();
            m_timer = null;
        }
        /// <summary>
        /// Creates a timer with m_sttObj as its state, or restarts an existing one with a due time
        /// of 0, so a restarted timer fires immediately.
        /// </summary>
        private void StartTimer(int milliseconds)
        {
            if (m_timer == null)
            {
                m_timer = new System.Threading.Timer(
                    new System.Threading.TimerCallback(onTimeout),
                    m_sttObj, milliseconds, milliseconds);
            }
            else
            {
                m_timer.Change(0, milliseconds);
            }
        }
        /// <summary>
        /// Returns false when no UI handler is set, the same as an unhandled message.
        /// </summary>
        private bool HandleUiMessages(byte idMain, byte idSub, object obj)
        {
            if (m_msgHandlerUI != null)
                return m_msgHandlerUI(idMain, idSub, obj);
            return false;
        }

        private bool HandleUiMessagesUnknown(byte[] data, int length, int offset = 0, Pub.CMsgIds cids = null)
        {
            if (m_msgHandlerUnknownUI != null)
                return m_msgHandlerUnknownUI(data, length, offset, cids);
            return false;
        }

        //该处理函数内部与外部共同完成需要反应到外部界面展示的东西, 如果内部处理所有的事情, 则该函数也可以是内部的,事件处理不用这个机制.
        private bool MessageHandler(byte idMain, byte idSub, object obj)
        {
            // The ack check uses the ids as received, before HandleMessages can rewrite them.
            Pub.TMsgIds ids = new Pub.TMsgIds(idMain, idSub);

            OnCommandAck(ids);

            try
            {
                //HandleMessages返回true时不再调用HandleUiMessages
                if (HandleMessages(ref idMain, ref idSub, ref obj) && !Debug._alwaysCallUiMsgHandler)
                {
                    // When Debug._alwaysCallUiMsgHandler is set, the UI gets the message even
                    // after the subclass has handled it.
                    return true;
                }
            }
            catch (Exception e)
            {
                // An exception in the subclass is logged with the ids and a stack trace. The
                // message still reaches the UI below, with any changes the override made before it
                // threw.
                Debug.LogTimeErr("0x{0:X2}--{1:X2} {2}, {3}, {4}", idMain, idSub, obj.GetType(), 
                    e.Message, new System.Diagnostics.StackTrace());
                //捕获异常后会继续往下执行，后面调用HandleUiMessages
            }


            //报告程序调用已经的处理结果,将所有强相关的报告最终的处理结果， 在这里统一报到UI, 只有收到报告以后， USER才能输入下一个命令
            return HandleUiMessages(idMain, idSub, obj);
        }

        private bool MessageUnknownHandler(byte[] data, int length, int offset = 0, Pub.CMsgIds cids = null)
        {
            // A subclass that returns true keeps the raw message from the UI handlers.
            if (HandleMessagesUnknown(data, length, offset, cids))
            {
                return true;
            }

            //处理消息转给UI
            return HandleUiMessagesUnknown(data, length, offset, cids);
        }

        public void ClearTask()
        {
            // Stops the task manager's current task with true, whichever instance started it.
            MsgCmdManager.Singleton.StopTask(true);
        }

        private void OnConnect(bool success, Pub.SocketResult errId, string dns = "", string ip = "")
        {
        }

        public void Log(object obj)
        {
            Debug.Log(obj);
        }

        /// <summary>
        /// Reads and writes the global Debug.LogInfo flag, so it affects logging in the whole
        /// process.
        /// </summary>
        public bool LogInfo
        {
            get { return Debug.LogInfo; }
            set { Debug.LogInfo = value; }
        }


        /// <summary>
        /// Reports the shared packer's state, not a per-instance connection.
        /// </summary>
        public bool Connected
        {
            get { return m_packer.Connected; }
        }
        #endregion

        public class VarLogin
        {
            /// <summary>
            /// Its type marks a task as a login for onCmdReady and onTaskDone. OnRequestProxyRet
            /// writes the proxy address into ip and port, and host renders ip as text.
            /// </summary>
            public uint ip;
            public ushort port;
            public ushort gameId;
            public string username;
            public string psw;
            //计算代理，更方便
            public string host { get { return Utils.IpString(ip); } }
        }

        //查验码
        public class VarLORSANIXGetCheckCode
        {
            /// <summary>
            /// Its type routes CmdConnect steps to the proxy address in onCmdReady and sends
            /// failures to OnTaskLORSANIXGetCheckCodeRet.
            /// </summary>
            public uint ip;
            public ushort port;
            public ushort gameId;
            public string username;
            public string psw;
            //计算代理，更方便
            public string host { get { return Utils.IpString(ip); } }
        }

        //把设置新密码编码的数据发送到大厅服务器
        public class VarLORSANIXGetNewPassword
        {
            /// <summary>
            /// Its type routes CmdConnect steps to the proxy address in onCmdReady and sends
            /// failures to OnTaskLORSANIXGetNewPasswordRet.
            /// </summary>
            public uint ip;
            public ushort port;
            public ushort gameId;
            public string checkCode;
            public string psw;
            //计算代理，更方便
            public string host { get { return Utils.IpString(ip); } }
        }
        #region LORSANIX

        /// <summary>
        /// Requests a check code for a mobile number through the proxy: connect to the center
        /// server, request a proxy, connect to it (address filled in by onCmdReady), then send the
        /// request. The connect steps wait 10000 ms instead of the login's 30000.
        /// </summary>
        public void DoTaskLORSANIXCheckCode(string mobile, ushort gameId)
        {
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_LORSANIX_CHECKCODE, new CmdConnect(Pub.CENTER_SERVER_HOST, Pub.CENTER_SERVER_PORT), null, 10000, MsgCmdItem.CmdType.CMD_CONNECT),
                new MsgCmdItem(ID_LORSANIX_CHECKCODE + 10, new WCServer_Client_Request_Proxy(gameId), OnRequestProxyRet, 60000),
                new MsgCmdItem(ID_LORSANIX_CHECKCODE + 20, new CmdConnect(0, 0), null, 10000, MsgCmdItem.CmdType.CMD_CONNECT, true),
                new MsgCmdItem(ID_LORSANIX_CHECKCODE + 30, new WPServer_GetCheckCode(mobile), null, 60000),//WPServer_GetCheckCode_Res = 24,  Datas.wpserver GetCheckCode
            };

            //断开已建立的连接，清空消息队列
            m_packer.Disconnect();
            // The old connection is dropped and the ack queue emptied first, so stale replies
            // cannot be matched to these steps.
            MsgAckQueue.Singleton.Clear();
            //执行任务
            MsgCmdManager.Singleton.RunTask(cmd, new VarLORSANIXGetCheckCode(), false);
        }

        /// <summary>
        /// Same four-step proxy path as the check-code task, but the last step sends the mobile
        /// number and check code to set a new password; the third argument of that message is a
        /// fixed value.
        /// </summary>
        public void DoTaskLORSANIXGetNewPassword(string mobile, string checkCode, ushort gameId)
        {
            MsgCmdItem[] cmd = {
                new MsgCmdItem(ID_LORSANIX_PSW, new CmdConnect(Pub.CENTER_SERVER_HOST, Pub.CENTER_SERVER_PORT), null, 10000, MsgCmdItem.CmdType.CMD_CONNECT),
                new MsgCmdItem(ID_LORSANIX_PSW + 10, new WCServer_Client_Request_Proxy(gameId), OnRequestProxyRet, 60000),
                new MsgCmdItem(ID_LORSANIX_PSW + 20, new CmdConnect(0, 0), null, 10000, MsgCmdItem.CmdType.CMD_CONNECT, true),
                new MsgCmdItem(ID_LORSANIX_PSW + 30, new WPServer_GetNewPassword(mobile, checkCode, 424), null, 60000), //WPServer_GetNewPassword_Res = 25,  Datas.wpserver GetNewPassword
            };
            
            //断开已建立的连接，清空消息队列
            m_packer.Disconnect();
            // Disconnects and clears the ack queue before running, as in the check-code task.
            MsgAckQueue.Singleton.Clear();
            //执行任务
            MsgCmdManager.Singleton.RunTask(cmd, new VarLORSANIXGetNewPassword(), true);
        }


        #endregion
        #region wp messages

        //游戏大厅通用的消息,  游戏大厅中调用这些接口发送到后台

        //发送游戏大厅聊天的消息， strDat是发送给后台的数据
        public bool SendUserChat(string strDat)
        {
            // Sends a hall chat message in the name of the logged-in user from
            // HallLogic.m_selfinfo, and returns SendMsg's result.
            return SendMsg(new WPServer_HALL_UserChat(HallLogic.m_selfinfo.dwUserID, strDat, 0, 0, 0), 100);
        }
        public void SendClickWealthBox(ushort gameID, ushort roomID, uint serverID, uint userID)
        {
            // Sends the click with the given game, room, server and user ids; SendMsg's result is
            // dropped.
            SendMsg(new WPServer_ClickWealthBox(gameID, roomID, serverID, userID), 100);
        }


        public void SendFetchPrise(uint userId, long askID, PRISE_CATEGORY category, PRISE_ITEM priseType, int priseNum)
        {
            // Sends the prize request as built from the arguments.
            SendMsg(new WPServer_FetchPrise(userId, askID, category, priseType, priseNum), 100);
        }

        #region UserItem

        //发送请求用户道具的请求，参数如果为0，则表示请求所有的，否则请求指定的这个
        public void SendUserPropReq(int itemId)
        {
            // Passing 0 requests every item.
            SendMsg(new WPServer_UserItemReq(itemId), 100);
        }

        public void SendUseItemReq(int itemId)//大厅传入0或1时，用到这里的三个参数包成的结构
        {
            // Both extra parameters are sent as 0.
            SendMsg(new WPServer_UseItemReq(itemId, 0, 0), 100);
        }

        public void SendUsePropItemReq(ENUM_PROPS_ID propId, int param1 = 0, int param2 = 0)
        {
            // Same message as SendUseItemReq, but with a prop id and caller-chosen parameters.
            SendMsg(new WPServer_UseItemReq(propId, param1, param2), 100);
        }

        #endregion

        #region user data

        public void SendUserDataReq(uint userId, int iRes = 0)
        {
            // A userId of 0 falls back to the stored m_userId. For example, SendUserDataReq(0)
            // asks for the data of the logged-in user.
            if(userId == 0)
            {
                userId = m_userId;
                UnityEngine.Debug.Log("userId = 0/"+userId);
            }
            SendMsg(new WPServer_UserData_Req(userId, iRes), 100);
        }

        public void SendGetCommonInfo(uint userId, ushort gameId, int usrData0 = 0, int usrData1 = 0)
        {
            // Also sent after a successful login, with the stored user and game ids.
            SendMsg(new WPServer_Get_CommonInfo(userId, gameId, usrData0, usrData1), 100);
        }

        public void SendGameCustomerInfo(uint userId, ushort gameId, int usrData0 = 0, int usrData1 = 0)
        {
            // Also sent after a successful login, with the stored user and game ids.
            SendMsg(new WPServer_Get_GameCustomerInfo(userId, gameId, usrData0, usrData1), 100);
        }

        public void ChangeLogo(int index)
        {
            // Sends the chosen logo index.
            SendMsg(new WPServer_ChangeLogo(index), 100);
        }

        public void SendGetHonour(uint userId, ushort gameId, int usrData0 = 0, int usrData1 = 0)
        {
            // The message takes the game id before the user id, the reverse of the method's
            // parameter order.
            SendMsg(new WP_WPServer_GetExtraInfo(gameId, userId, usrData0, usrData1), 100);//荣誉
        }

        #endregion

        #region Optional award

        public void SendGetPerfectAwardInfo()
        {
            // The request is built with 0 as its only argument.
            WPServer_PerfectAwardInfo_Req req = new WPServer_PerfectAwardInfo_Req(0);
            SendMsg(req);
        }

        #endregion

        #region new game release

        public void SendGetMatchServerList(string TGID)
        {
            // Asks for the match server list for the given TGID.
            WPServer_MatchServerList_Req req = new WPServer_MatchServerList_Req(TGID);
            SendMsg(req);
        }

        #endregion
        #endregion
    }
}
