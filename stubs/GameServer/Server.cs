// Stand-in for the game's servers: one dispatcher that answers as the center server, the proxy/hall
// server and the registration server of the client's login conversation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>A room of the server list (ServerNode / ServerNodeEX).</summary>
    public class Room
    {
        public ushort Id;
        public string Name;
        public ushort Users;
        public int Level;

        public Room(ushort id, string name, ushort users, int level)
        {
            Id = id;
            Name = name;
            Users = users;
            Level = level;
        }
    }

    /// <summary>One client connection.</summary>
    public class Session
    {
        public readonly TcpClient Client;
        public readonly NetworkStream Stream;
        public readonly int LocalPort;      // the port the client came in on
        public Account Account;             // after a successful login
        public uint DynamicId;              // WPServer_Login_UserData.userID
        private readonly object m_sendLock = new object();

        public Session(TcpClient client)
        {
            Client = client;
            Stream = client.GetStream();
            LocalPort = ((IPEndPoint)client.Client.LocalEndPoint).Port;
        }

        public void Send(byte idMain, byte idSub, byte[] body)
        {
            Server.Log("send ({0},{1}) {2} bytes", idMain, idSub, body.Length);
            byte[] data = new Frame(idMain, idSub, body).ToBytes();
            lock (m_sendLock)
                Stream.Write(data, 0, data.Length);
        }

        public void Close()
        {
            try { Client.Close(); } catch (Exception) { }
        }
    }

    public partial class Server
    {
        public const ushort GameId = 218;
        public const uint LocalIp = 0x0100007F;     // 127.0.0.1 as Utils.IpString reads it (ip & 0xFF first)
        public const int LoginBadNameOrPassword = 1; // WPServer_Login_Ret.iRes shown as verify_msg10

        public static readonly Room[] Rooms =
        {
            new Room(11, "初级场", 10, 1),
            new Room(12, "中级场", 5, 2),
            new Room(13, "高级场", 2, 3),
        };

        private static readonly bool s_log = Environment.GetEnvironmentVariable("ELDETO_LOG") == "1";

        public readonly Accounts Accounts = new Accounts();
        private readonly List<TcpListener> m_listeners = new List<TcpListener>();
        private readonly List<Session> m_sessions = new List<Session>();
        private int m_nextDynamicId = 50000;

        internal static void Log(string fmt, params object[] args)
        {
            if (s_log)
                Console.Error.WriteLine("GameServer: " + fmt, args);
        }

        /// <summary>Listens on 127.0.0.1:port (0 = any free port); returns the bound port. May be called once per port.</summary>
        public int Start(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            lock (m_listeners)
                m_listeners.Add(listener);
            new Thread(() => acceptLoop(listener)) { IsBackground = true, Name = "GameServer accept" }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            lock (m_listeners)
            {
                foreach (TcpListener l in m_listeners)
                    l.Stop();
                m_listeners.Clear();
            }
            if (m_http != null)
                m_http.Close();
            lock (m_sessions)
            {
                foreach (Session s in m_sessions)
                    s.Close();
                m_sessions.Clear();
            }
        }

        private void acceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }   // stopped
                try
                {
                    client.NoDelay = true;
                    Session s = new Session(client);
                    lock (m_sessions)
                        m_sessions.Add(s);
                    new Thread(() => serve(s)) { IsBackground = true, Name = "GameServer session" }.Start();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("GameServer: cannot serve a connection: " + e.Message);
                    client.Close();
                }
            }
        }

        private void serve(Session s)
        {
            try
            {
                Frame f;
                while ((f = Frame.Read(s.Stream)) != null)
                {
                    Log("recv ({0},{1}) {2} bytes", f.IdMain, f.IdSub, f.Body.Length);
                    try
                    {
                        Dispatch(s, f.IdMain, f.IdSub, new BodyReader(f.Body));
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("GameServer: ({0},{1}) failed: {2}", f.IdMain, f.IdSub, e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Log("connection ended: {0}", e.Message);
            }
            finally
            {
                s.Close();
                lock (m_sessions)
                    m_sessions.Remove(s);
            }
        }

        /// <summary>One case per message the client sends: (idMain, idSub) as in the client's Dicts.cs.</summary>
        protected virtual void Dispatch(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                // center server (network.WP_WSERVER_MSG = 2)
                case (2, 1):    // WCServer_Client_Request_Proxy{iGameId} -> _Ret{iRes, localIP, localPort}
                    s.Send(2, 2, Body.Make(w => { w.Write(0); w.Write(LocalIp); w.Write((ushort)s.LocalPort); }));
                    break;

                // proxy/hall server (WpMsgs.WPS_SERVER_MSG = 3)
                case (3, 1):    // WPServer_CONNECT_MS -> WPServer_ProxyReg_Ret{iRes}
                    s.Send(3, 2, Body.Make(w => w.Write(0)));
                    break;
                case (3, 3):    // WPServer_CheckHallVer -> WPServer_CheckHallVer_Ret{iRes}
                    s.Send(3, 4, Body.Make(w => w.Write(0)));
                    break;
                case (3, 5):    // WPServer_Login
                case (3, 15):   // WPServer_Login_MD5 (same layout)
                    onLogin(s, r);
                    break;
                case (3, 158):  // WPServer_Heart_RateEx: echoed as it came
                    s.Send(3, 158, r.Data);
                    break;
                case (3, 110):  // WPServer_PSWChange_Req{iUserID, iUserData} -> _Resp{iUserID, isChanged}
                {
                    int userId = r.I32();
                    Account a = accountFor(s, (uint)userId);
                    s.Send(3, 111, Body.Make(w => { w.Write(userId); w.Write(a != null && a.PswChanged); }));
                    break;
                }
                case (3, 151):  // WPServer_UserData_Req{dwUserId, iReserved} -> WPServer_UserData_Resp
                    onUserData(s, r);
                    break;
                case (3, 102):  // WPServer_Get_CommonInfo{dwUserID, wGameID, ...} -> WPServer_CommonInfo_Res
                    onCommonInfo(s, r);
                    break;
                case (3, 104):  // WPServer_Get_GameCustomerInfo: the reply is optional
                    break;

                // registration server (network.SR_LOGON_MSG = 5)
                case (5, 3):    // WRServer_Register_TGIDFast
                    onRegisterFast(s, r);
                    break;
                case (5, 9):    // WRServer_Register_Quickly
                    onRegisterQuickly(s, r);
                    break;

                default:
                    if (dispatchAccountCentre(s, idMain, idSub, r) || dispatchThirdParty(s, idMain, idSub, r)
                        || dispatchHall(s, idMain, idSub, r) || dispatchTable(s, idMain, idSub, r) || dispatchChat(s, idMain, idSub, r)
                        || dispatchShop(s, idMain, idSub, r) || dispatchRewards(s, idMain, idSub, r))
                        break;
                    Console.Error.WriteLine("GameServer: unknown message ({0},{1}), {2} bytes, ignored", idMain, idSub, r.Data.Length);
                    break;
            }
        }

        /// <summary>The account the request names, or the one logged in on this connection.</summary>
        private Account accountFor(Session s, uint userId)
        {
            return Accounts.ById(userId) ?? s.Account;
        }

        private void onLogin(Session s, BodyReader r)
        {
            string name = r.Str(49);
            string psw = r.Str(33);     // then bVisitor, szBindCode[16]: not used
            Account a = Accounts.ByName(name);
            if (a == null || !string.Equals(a.PswMd5, psw, StringComparison.OrdinalIgnoreCase))
            {
                // WPServer_Login_Ret{iRes, dwRetVal, strFailInfo[128]}
                s.Send(3, 6, Body.Make(w => { w.Write(LoginBadNameOrPassword); w.Write(0u); w.WriteStr("用户名或密码错误", 128); }));
                return;
            }
            acceptLogin(s, a);
        }

        /// <summary>The answer to a login of account a: Login_Ret, the server lists and the user data.</summary>
        private void acceptLogin(Session s, Account a)
        {
            // the same account logged in elsewhere: the old connection is told why, then closed
            // WP_WPServer_Hint_Msg_Ex{flag = HTEX_CUTREASON, strid, hintStr[256]}
            Session[] others;
            lock (m_sessions)
                others = m_sessions.FindAll(o => o != s && o.Account == a).ToArray();
            foreach (Session other in others)
            {
                other.Send(3, 50, Body.Make(w => { w.Write((ushort)1); w.Write((ushort)0); w.WriteStr("您的账号在别处登录，请重新登录。", 256); }));
                other.Close();
            }
            s.Account = a;
            s.DynamicId = (uint)Interlocked.Increment(ref m_nextDynamicId);

            s.Send(3, 6, Body.Make(w => { w.Write(0); w.Write(0u); w.WriteStr("", 128); }));
            // WPServer_ServerListRet{count, ServerNode[20]}; ServerNode{wActID, wGameID, wUsers, wMaxUsers, wFlagId, dwIP, dwPort, name[32]}
            s.Send(3, 33, Body.Make(w =>
            {
                w.Write((ushort)Rooms.Length);
                foreach (Room room in Rooms)
                {
                    w.Write(room.Id);
                    w.Write(GameId);
                    w.Write(room.Users);
                    w.Write((ushort)400);
                    w.Write((ushort)1);     // wFlagId 0x01: score room
                    w.Write(LocalIp);
                    w.Write((uint)s.LocalPort);
                    w.WriteStr(room.Name, 32);
                }
                w.WriteZeros((20 - Rooms.Length) * 50);
            }));
            // WPServer_ServerListEXRet{count, ServerNodeEX[100]}; ServerNodeEX{wServerID, Level}
            s.Send(3, 79, Body.Make(w =>
            {
                w.Write((ushort)Rooms.Length);
                foreach (Room room in Rooms)
                {
                    w.Write(room.Id);
                    w.Write(room.Level);
                }
                w.WriteZeros((100 - Rooms.Length) * 6);
            }));
            // WPServer_Login_UserData{_userID, userID, serverID, userLogo, bType, bSex, serial[16], wSort, nickName[33]}
            s.Send(3, 7, Body.Make(w =>
            {
                w.Write(a.Id);
                w.Write(s.DynamicId);
                w.Write((uint)(TableOf(a)?.Room.Id ?? 0));    // serverID: the room of the table it still sits at
                w.Write(a.Logo);
                w.Write((byte)0);
                w.Write(a.Sex);
                w.WriteZeros(16);
                w.Write((ushort)0);
                w.WriteStr(a.NickName, 33);
            }));
            onLoginRewards(s, a);
        }

        private void onUserData(Session s, BodyReader r)
        {
            Account a = accountFor(s, r.U32());
            if (a == null)
            {
                Console.Error.WriteLine("GameServer: WPServer_UserData_Req for no known account, ignored");
                return;
            }
            // WPServer_UserData_Resp{strProperty[1000]} holding a Plugin_UserData{dwUserId, iLogo,
            // iLoginNameCnt, iNickNameCnt, iPwdCnt, iMobileBindState, iPerfectAward, iGoldPoint, iVip, iVipExpired}
            s.Send(3, 152, Body.Make(w =>
            {
                w.Write(a.Id);
                w.Write((int)a.Logo);
                w.WriteZeros(4 * 3);
                w.Write(a.Mobile == "" ? 0 : 1);
                w.Write(0);
                w.Write(a.GoldPoint);
                w.Write(a.Vip);
                w.Write(a.VipExpired);
                w.WriteZeros(1000 - 40);
            }));
        }

        private void onCommonInfo(Session s, BodyReader r)
        {
            Account a = accountFor(s, r.U32());
            if (a == null)
            {
                Console.Error.WriteLine("GameServer: WPServer_Get_CommonInfo for no known account, ignored");
                return;
            }
            // WPServer_CommonInfo_Res{iRes, iUserID, iMoney, iBankMoney, iScore, iWin, iLose, iDraw, iRunAway, iDrop}
            s.Send(3, 103, Body.Make(w =>
            {
                w.Write(0);
                w.Write((int)a.Id);
                w.Write(a.Money);
                w.Write(0);
                w.Write(a.Score);
                w.Write(a.Won);
                w.Write(a.Lost);
                w.WriteZeros(4 * 3);
            }));
        }

        private void onRegisterFast(Session s, BodyReader r)
        {
            r.Str(50);                  // strTGID
            string password = r.Str(33);   // plain; then strIDNumber[20], strRealName[9]: not used
            Account a = Accounts.AddGuest(password);
            // WRServer_Register_TGIDFast_Res{iRes, failInfo[128], bSex, dwUserID, loginName[33], nickName[33]}
            s.Send(5, 4, Body.Make(w =>
            {
                w.Write(0);
                w.WriteStr("", 128);
                w.Write(a.Sex);
                w.Write(a.Id);
                w.WriteStr(a.LoginName, 33);
                w.WriteStr(a.NickName, 33);
            }));
        }

        private void onRegisterQuickly(Session s, BodyReader r)
        {
            r.Str(50);                  // strTGID
            string loginName = r.Str(33);
            string nickName = r.Str(33);
            string password = r.Str(33);
            byte sex = r.U8();          // then strIDNumber[20], strRealName[9]: not used
            string fail = null;
            if (loginName.Trim().Length == 0)
                fail = "用户名不能为空";
            else
            {
                Account a = Accounts.Add(loginName, nickName, password);
                if (a == null)
                    fail = "用户名已存在";
                else
                    a.Sex = sex;
            }
            // WRServer_RegisterQuickly_Res{iRes, failInfo[128]}
            s.Send(5, 10, Body.Make(w => { w.Write(fail == null ? 0 : 1); w.WriteStr(fail ?? "", 128); }));
        }
    }
}
