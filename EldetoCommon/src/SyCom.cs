/*
 * Wraps one socket connection and a singleton subclass that frames, XOR-encodes and sends
 * messages, keeps a heartbeat and dispatches unpacked messages to registered handlers. Connect
 * creates a SySocket whose receive chain includes OnReceive, which appends incoming bytes to
 * MsgPktManager.Singleton. The packer's constructor starts that manager's unpacker with
 * handleMessages and handleMessagesUnknown as callbacks, so parsed messages flow back here. The
 * heartbeat counter is shared between the timer thread (sendHeartBeat, which increments it) and
 * the receive path (onRecvHeartBeat, which decrements it). The packer's Disconnect stops the
 * heartbeat before closing the socket.
 */
using System;
using System.Threading;
using System.Timers;

using System.Runtime.Serialization.Formatters.Binary;

using static Eldeto.Pub;



 namespace Eldeto.Common
{
 
    /// <summary>
    /// Holds one socket, created on the first Connect and reused on every later call; subclasses
    /// react through the two virtual hooks, which are empty here.
    /// </summary>
    class  SyCom
	{
        protected virtual void doOnConnected() { }
        protected virtual void doOnDisconnected(bool isError) { }
		
		private SySocket m_socket = null;
		/// <summary>
		/// False until the first Connect has created a socket, then mirrors the socket's own state.
		/// </summary>
		public bool Connected { get { return m_socket != null && m_socket.Connected; } }

		protected SyCom() {}
		
		/// <summary>
		/// Sits in the socket's receive chain next to the caller's callback; only successful reads
		/// reach the packet manager, and length says how many bytes of data are valid.
		/// </summary>
		public void OnReceive(bool success, Pub.SocketResult errId, int length, byte[] data)
		{
			if (success)
            {
               // 加入收到的数据　
                MsgPktManager.Singleton.Add(data, length);
            }
            else
            {
                Debug.Log(">>> ERROR: OnReceive returns false!");
            }
			
		}

		
		/// <summary>
		/// Sits in the socket's disconnect chain and turns the success flag into the hook's error
		/// flag, so a failed disconnect arrives as isError true.
		/// </summary>
		private void onDisconnnect(bool success, Pub.SocketResult errId)
		{
			doOnDisconnected(!success);
		}
		
		
		/// <summary>
		/// Callbacks are installed only when the socket is first created; on later calls only
		/// onConnect is passed on, to m_socket.Connect, and the other callbacks are not used.
		/// doOnConnected runs only when that call returns true.
		/// </summary>
		public virtual bool Connect(string host, int port, CbOnReceive onReceive, CbOnError onError = null, CbOnSendOk onSendOk = null, CbOnConnect onConnect = null, CbOnDisconnect onDisconnect = null)
		{
			// New socket ?
			if (m_socket == null)
			{
				// Delegate combination: if the caller's onReceive is null the chain holds just
				// OnReceive, so received data still reaches the packet manager.
				m_socket = new SySocket(onReceive+OnReceive, onError, onSendOk, onConnect, onDisconnect+onDisconnnect);
			}
			
			if (m_socket.Connect(host, port, onConnect))
			{
				doOnConnected();
				return true;
			}
			
			return false;
		}

		public virtual bool Connect(uint ip, int port, CbOnReceive onReceive, CbOnError onError = null, CbOnSendOk onSendOk = null, CbOnConnect onConnect = null, CbOnDisconnect onDisconnect = null)
		{
			// Turns the numeric address into a host string with Utils.IpString and uses the string
			// overload.
			var ipStr = Utils.IpString(ip);
			return Connect(ipStr, port, onReceive, onError, onSendOk, onConnect, onDisconnect);
		}
		
		/// <summary>
		/// Does nothing unless connected. After closing, it reports OK to the caller, runs the hook
		/// with isError false, clears buffered packet data so leftovers do not mix with the next
		/// connection, then pauses 100 ms.
		/// </summary>
		public virtual void Disconnect(CbOnDisconnect onDisconnect = null)
		{
			if (m_socket != null)
			{
				if (m_socket.Connected)
				{
					m_socket.Close();
					if (onDisconnect != null) { onDisconnect(true, SocketResult.OK); }
					doOnDisconnected(false);
					MsgPktManager.Singleton.ClearAll();
					Thread.Sleep(100);
				}

			}
		}

		/// <summary>
		/// The same onDisconnect is used for the disconnect and handed to Connect; because the
		/// socket already exists, the new receive and error callbacks are not installed.
		/// </summary>
		public virtual bool Reconnect(string host, int port, CbOnReceive onReceive = null, CbOnError onError = null, CbOnSendOk onSendOk = null, CbOnConnect onConnect = null, CbOnDisconnect onDisconnect = null)
		{
			this.Disconnect(onDisconnect);

			return Connect(host, port, onReceive, onError, onSendOk, onConnect, onDisconnect);
		}
		
		public virtual bool Reconnect(string host, int port, CbOnConnect onConnect = null)
		{
			return Reconnect(host, port, null, null, null, onConnect, null);
		}

		/// <summary>
		/// Unlike the string overload, this waits a further 500 ms after Disconnect's own 100 ms
		/// before reconnecting.
		/// </summary>
		public virtual bool Reconnect(uint ip, int port, CbOnReceive onReceive = null, CbOnError onError = null, CbOnSendOk onSendOk = null, CbOnConnect onConnect = null, CbOnDisconnect onDisconnect = null)
		{
			this.Disconnect(onDisconnect);
			Thread.Sleep(500);
			
			return Connect(ip, port, onReceive, onError, onSendOk, onConnect, onDisconnect);
		}


        /// <summary>
        /// With no socket, failure is reported through onSendOk (SendFailed, 0 bytes). With a
        /// socket, onSendOk is not called here and only Send's return value is passed back.
        /// </summary>
        public bool SendData(byte[] data, int len, CbOnSendOk onSendOk = null)
		{
			
			if (m_socket != null)
			{
				return m_socket.Send(data, len);
			}
			else
			{
				if (onSendOk != null) { onSendOk(false, SocketResult.SendFailed, 0); }
			}
			return false;
		}

	}

    class SyComPacker : SyCom
	{
		/// <summary>
		/// Timer periods in ms, indexed by the count of unanswered heartbeats: count 0 gives 20000,
		/// count 3 gives 8000, and from count 11 the period is 2000, so beats come faster as
		/// replies go missing.
		/// </summary>
		private static int[] m_intervalsMs = { 10000*2, 5000*2, 4500*2, 4000*2, 3500*2, 3000*2, 2500*2, 2500*2, 2500*2, 2500*2, 1500*2, 1000*2 };

        // 心跳计数器
        private static int m_s_heart_beat_cnt = 0;

		/// <summary>
		/// sendHeartBeat disconnects once the unanswered count goes above this, that is, on the
		/// 11th unanswered beat.
		/// </summary>
		private const int MISSED_HEART_RATE_CNT_MAX = 10;

		private System.Threading.Timer m_heartTimer = null;
		/// <summary>
		/// Unanswered heartbeats: sendHeartBeat adds one per beat, onRecvHeartBeat removes one per
		/// reply and never lets it drop below zero.
		/// </summary>
		private int m_heartBeatCnt = 0;
		
		/// <summary>
		/// When true, incoming heartbeats are consumed without lowering the counter, so the missed
		/// count keeps rising.
		/// </summary>
		public bool m_forceEatHeartRate = false;

        private Dicts m_dicts = Dicts.Singleton;
        private MsgAckQueue m_ackQueue = MsgAckQueue.Singleton;

		private MsgHandler m_msg_handler = null;
        private MsgHandlerUnknown m_msg_handler_unknown = null;

		private SyComPacker()
		{
			// The unpacker starts as soon as Singleton is first touched, so handlers registered
			// later are reached through the fields read in handleMessages.
			StartUnpacker();
		}
		
		public static readonly SyComPacker Singleton = new SyComPacker();

		private void sendHeartBeat(object statusInfo)
		{
                // Runs on a thread-pool timer. The static sequence number keeps rising across
                // Start and Stop calls.
                WPServer_Heart_RateEx ret = new WPServer_Heart_RateEx(HallLogic.m_selfinfo.dwUserID, m_s_heart_beat_cnt++);
                // This message must be sended synchronously.
                SendMsg(ret);
            // The lock pairs with StopHeartBeat: if the timer was disposed meanwhile, the null
            // check returns before Change is called on it.
            lock (this)
            {
                if (m_heartTimer == null) return;   // 已被StopHeartBeat停止
                m_heartTimer.Change(m_intervalsMs[m_heartBeatCnt], m_intervalsMs[m_heartBeatCnt]);
            }
			// Trace: with no replies, the count goes 1, 2, … and on the 11th beat reaches 11 (>
			// 10), is reset to 0 and the connection is dropped with an error.
			m_heartBeatCnt++;

			// 3. 检查心跳代数是否超过限定值
			if (m_heartBeatCnt > MISSED_HEART_RATE_CNT_MAX)
			{
                Debug.LogTimeErr("HeartBeatMissed !");
                m_heartBeatCnt = 0;
                doOnDisconnected(true);
                Disconnect();
			}

            // Handlers get a status message once two or more beats are outstanding, carrying the
            // current count.
            if (m_msg_handler != null && m_heartBeatCnt > 1)
            {
                var tmpMsg = new SCMDisconnectOrHeartMissed(false, m_heartBeatCnt, SCMDisconnectOrHeartMissed.FailReason.HeartBeatMissed);
                m_msg_handler(Config.Const.WPClient_MAIN_TASK, Config.Const.WPClient_SUB_CONNECT_STATUS, tmpMsg);
            }
		}
		
		/// <summary>
		/// Resets the count and arms the timer with the first period (20000 ms), reusing an
		/// existing timer through Change instead of creating a second one.
		/// </summary>
		public void StartHeartBeat(int milliseconds = 15 * 1000)
		{
			// 心跳参数清零。
			m_heartBeatCnt = 0;
			
			if (m_heartTimer == null)
			{
                m_heartTimer = new System.Threading.Timer(new TimerCallback(sendHeartBeat), null, m_intervalsMs[m_heartBeatCnt], m_intervalsMs[m_heartBeatCnt]);
			}
			else
			{
				// 开始计时
                m_heartTimer.Change(m_intervalsMs[m_heartBeatCnt], m_intervalsMs[m_heartBeatCnt]);
			}
		}
		
		public void StopHeartBeat()
		{
			// The count is reset outside the lock; disposing and nulling the timer inside the lock
			// is what stops sendHeartBeat from rescheduling.
			m_heartBeatCnt = 0;
			
			lock (this)
			{
				if (m_heartTimer == null)
				{
					return;
				}
				m_heartTimer.Dispose();
				m_heartTimer = null;
			}
			
		}

		
		/// <summary>
		/// Handlers are added as multicast delegates, so every registered handler runs per message.
		/// A null main handler returns early, so an unknown-message handler passed with it is not
		/// registered either.
		/// </summary>
		public void RegisterMsgHandler(MsgHandler msgHandler, MsgHandlerUnknown msgHandlerUnknown = null)
		{
			if (msgHandler == null) { return; }
			if (m_msg_handler == null)
			{
				m_msg_handler = msgHandler;
			}
			else
			{
				m_msg_handler = m_msg_handler + msgHandler;
			}
            if (msgHandlerUnknown == null) { return; }
            if (m_msg_handler_unknown == null)
            {
                m_msg_handler_unknown = msgHandlerUnknown;
            }
            else
            {
                m_msg_handler_unknown = m_msg_handler_unknown + msgHandlerUnknown;
            }
		}
		
		public override void Disconnect(CbOnDisconnect onDisconnect = null)
		{
			// Stopping the timer first keeps heartbeats from being sent or rescheduled while the
			// socket closes.
			StopHeartBeat();
			base.Disconnect(onDisconnect);
		}
		
		/// <summary>
		/// Two packing paths. IPackBySelf writes the whole frame and returns its length, rejected
		/// if not within 1..SOCKET_BUFFER. IPackMsgBody returns only the body and ids, and this
		/// method adds the head and XOR-encodes the body. Any other object returns false.
		/// </summary>
		public bool SendMsgUnknown(object obj)
		{
			byte[] buffer = new byte[base_def.SOCKET_BUFFER];

            if(obj is IPackBySelf)
            {
                int n = ((IPackBySelf)obj).PackMe(buffer);
                if(n<=0 || n>base_def.SOCKET_BUFFER)
                {
                    return false;
                }
                return SendData(buffer, n);
            }
            else if (obj is IPackMsgBody)
            {
			    CMsgIds pids;
                int n = 0;
                byte[] body = ((IPackMsgBody)obj).Pack(out pids, out n);

                // Total frame size: a 100-byte body gives 100 + MsgHead.SIZE.
                var len_of_all = MsgHead.SIZE + n;

			    if (len_of_all <= 0 || len_of_all > base_def.SOCKET_BUFFER)
			    {
                    return false;
			    }

                setMsgHead(buffer, pids.ids, (ushort)len_of_all);
                setMsgBody(buffer, body, (ushort)n);

                Debug.LogTime("<= Send Unknown {0}", obj.GetType());
			    return SendData(buffer, len_of_all);
            }
			return false;
		}
		

        /// <summary>
        /// Like the IPackMsgBody path, but the ids come from the caller and the body from
        /// marshalling the struct; it logs both the plain body and the encoded frame.
        /// </summary>
        public bool SendMsgUnknownStruct(object obj, byte idMain, byte idSub)
        {
			CMsgIds pids = new CMsgIds(idMain, idSub, false, 0);
			// len = length of Body, maximum is 10240
			// total is len of header (4 bytes) + len of body
			
			byte[] buffer = new byte[base_def.SOCKET_BUFFER];
			byte[] body = Utils.StructToBytes(obj);

            Debug.LogTimeErr("<----{0}", obj);
            Debug.Log(body, 0, 0);

			var n = body.Length;

			var len_of_all = MsgHead.SIZE + n;

			// Too long messages will be not sent.
			if (len_of_all <= 0 || len_of_all > base_def.SOCKET_BUFFER)
			{
                return false;
			}

			setMsgHead(buffer, pids.ids, (ushort)len_of_all);
			setMsgBody(buffer, body, (ushort)n);
			
			Debug.Log("<= Send UnknownStruct {0:d} bytes : {1:X2}----{2:X2}, {3}", len_of_all, pids.ids.idMain, pids.ids.idSub, obj);
			Debug.Log(buffer, 0, len_of_all);
			
			return SendData(buffer, len_of_all);
        }
		
        /// <summary>
        /// Ids are looked up by the object's full type name in Dicts; an unregistered type returns
        /// false and nothing is sent. The 4-byte head is written by hand: bytes 0–1 hold the total
        /// length (little-endian, bit 15 used as the sync flag), byte 2 holds idMain shifted left 2
        /// with the two low bits as flags, and byte 3 holds idSub.
        /// </summary>
        public bool SendMsg(object obj)
        {

            byte[] buffer = new byte[base_def.SOCKET_BUFFER];
            // len = length of Body, maximum is 10240
            // total is len of header (4 bytes) + len of body
            UInt16 len = 0;

            // isSync is fixed true and both invalid flags false, so byte 1's high bit is always
            // set and byte 2's low two bits stay clear.
            bool isSync = true;
            bool isAsyncSendInvalid = false;
            bool isAsyncRecvInvalid = false;

            TMsgIds ids = new TMsgIds();


            if (!m_dicts.GetMsgIds(obj.GetType().FullName, out ids))
            {
                return false;
            }

            byte[] body = Utils.StructToBytes(obj);

            len = (ushort)body.Length;

            System.Buffer.BlockCopy(body, 0, buffer, MsgHead.SIZE, len);
            Debug.LogTime("<= Send {0}", obj.GetType());
            obj = null;
            len += MsgHead.SIZE;

            // Only body bytes are XORed; the head stays plain so the receiver can read length and
            // ids first.
            for (int i = MsgHead.SIZE; i < len; i++)
            {
                buffer[i] ^= MsgPktManager.XOR_KEY;
            }


            // Trace: a 20-byte body gives len 24, so byte 0 is 24 and byte 1 is 0, then 0x80 after
            // the sync bit.
            buffer[0] = (byte)(len & 0xFF);
            buffer[1] = (byte)((len >> 8) & 0xFF);
            buffer[2] = (byte)((ids.idMain << 2) & 0xFF);
            buffer[3] = ids.idSub;

            if (isSync)
            {
                buffer[1] |= 0x80;
            }


            if (isAsyncSendInvalid)
            {
                buffer[2] |= 0x01;
            }


            if (isAsyncRecvInvalid)
            {
                buffer[2] |= 0x02;
            }

            return SendData(buffer, len);
        } 

        // head : 4 bytes
        private void setMsgHead(byte[] data, TMsgIds ids, ushort sizeAll)
		{ 
			MsgHead.Pack(ids, sizeAll, data, 0);
		}

        private void setMsgBody(byte[] data, byte[] body, ushort sizeOfBody)
		{
            Array.Copy(body, 0, data, MsgHead.SIZE, sizeOfBody);
			encryptMsgBody(data, sizeOfBody);
        }
		
		/// <summary>
		/// XOR in place after the head. Applying it twice restores the original bytes, which is why
		/// decryptMsgBody simply calls it.
		/// </summary>
		private void encryptMsgBody(byte[] data, ushort sizeOfBody)
		{
			for (int i = 0; i < sizeOfBody; i++)
			{
				data[MsgHead.SIZE+i] ^= MsgPktManager.XOR_KEY;
			}
		}
		
		private void decryptMsgBody(byte[] data, ushort sizeOfBody)
		{
			encryptMsgBody(data, sizeOfBody);
		}

		//（收到）心跳包
		private void onRecvHeartBeat(object obj)
		{
			// Each received heartbeat cancels one outstanding beat, which brings the timer back to
			// slower periods.
			if (m_forceEatHeartRate == true)
			{
				return;
			}
			
			m_heartBeatCnt--;

            if (m_heartBeatCnt < 0)
            {
                m_heartBeatCnt = 0;
            }

		}
		
		/// <summary>
		/// Heartbeat replies of both kinds are consumed here and never reach registered handlers.
		/// The server-cut case casts and then returns false, so handlers still receive that
		/// message; the cast throws if obj is another type.
		/// </summary>
		private bool eatMsg(byte idMain, byte idSub, object obj)
		{
			switch (idMain)
			{
                case WpMsgs.WPS_SERVER_MSG:
                    switch (idSub)
                    {
                        case WpMsgs.WP_MSG_ID_HEART_RATE:
                        case WpMsgs.WP_MSG_ID_HEART_RATE_EX:
                            onRecvHeartBeat(obj);
                            return true;

                        case WpMsgs.WP_MSG_ID_SERVER_CUT:
                            var s = (WP_Bank_Server_Cut)obj;
                            break;
                    }
                    break;
			}

			return false;
		}
		
		/// <summary>
		/// Called by the packet manager for each parsed message. Order: heartbeats are consumed
		/// first. While a command task is running, the listed reply types are also queued as acks.
		/// Then the message goes to the handler chain regardless.
		/// </summary>
		private bool handleMessages(byte idMain, byte idSub, object obj)
		{
			if (eatMsg(idMain, idSub, obj))
			{
				return true;
			}
            
			if (MsgCmdManager.Singleton.IsDoingTask)
			{
                if (obj is WCServer_Client_Request_Proxy_Ret ||
                    obj is WPServer_ProxyReg_Ret ||
                    obj is WPServer_CheckHallVer_Ret|| obj is WPServer_Login_Ret || 
                    obj is WPServer_Login_UserData || obj is WPServer_Modify_Info_Res ||
                    obj is WPServer_GetCheckCode_Res ||
                    obj is WPServer_GetNewPassword_Res ||
                    obj is WPServer_YouLeftRoom || 
                    obj is WP_WPServe_UserComeInRoomEX ||
                    obj is WP_WPServerFindSeatRes ||
                    obj is WRServer_RegisterQuickly_Res ||
                    obj is WRServer_CheckCode_Common_Res ||
                    obj is WRServer_NewPassWord_Common_Res ||
                    obj is WPServer_PSWChange_Resp ||
                    obj is WPServer_ChangePSW_Res ||
                    obj is WPServer_CONNECT_GS_Simple_Ret ||
                    obj is WPServer_Hal_ServerInfo21 ||
                    obj is WPServer_Hal_ServerInfoEX ||
                    obj is WPServer_YourGameData22 || 
                    obj is WPServer_Hall_UserData22 ||
                     obj is WPServer_HallLogin_Ret || 
                     obj is WPServer_3rdPartyData_Common ||
                     obj is WPServer_3rdPartyData_Special || 
                     obj is WPServer_3rdPartyData_Proxy ||
                     obj is WRServer_Register_TGIDFast_Res ||
                     obj is WPServer_ServerListRet
                    )
                {
                    m_ackQueue.Add(new MsgAck(new TMsgIds(idMain, idSub), obj));
                }

            }

            if (m_msg_handler != null)
            {
                // With a multicast delegate, the value returned is the last handler's.
                return m_msg_handler(idMain, idSub, obj);
            }
            return false;
		}

        /// <summary>
        /// Passes the raw bytes, offset and ids to the unknown-message handler chain; returns false
        /// when none is registered.
        /// </summary>
        private bool handleMessagesUnknown(byte[] data, int length, int offset = 0, CMsgIds cids = null)
        {
            if (m_msg_handler_unknown != null)
            {
                return m_msg_handler_unknown(data, length, offset, cids);
            }
            return false;
        }

        protected override void doOnConnected()
        {
        }

        /// <summary>
        /// Any disconnect stops the heartbeat; handlers are told only on error, with count 0 and
        /// the Disconnect reason.
        /// </summary>
        protected override void doOnDisconnected(bool isError)
        {
			StopHeartBeat();
            if(isError)
            {
                Debug.LogTimeErr(" *** Socket Disconnected now. *** [err={0}], m_msg_handler={1}", isError, m_msg_handler);
                if(m_msg_handler != null)
                {
                    var tmpMsg = new SCMDisconnectOrHeartMissed(isError, 0, SCMDisconnectOrHeartMissed.FailReason.Disconnect);
                    m_msg_handler(Config.Const.WPClient_MAIN_TASK, Config.Const.WPClient_SUB_CONNECT_STATUS, tmpMsg);
                }

            }
        }
        
        public void StartUnpacker()
        {
            MsgPktManager.Singleton.StartUnpack(handleMessages, handleMessagesUnknown);
        }
        
        public void StopUnpacker()
        {
            MsgPktManager.Singleton.StopUnpack();
        }
        
        ~SyComPacker()
        {
			// The instance is held by a static field, so this runs only once nothing can reach it,
			// and then stops the shared unpacker.
			StopUnpacker();
        }
        
    }

    /// <summary>
    /// Plain pair of message ids with an extra 32-bit field, filled by the constructor.
    /// </summary>
    public struct TMsgUnknownIds
    {
        public byte idMain;
        public byte idSub;
        public uint idUnknown;

        public TMsgUnknownIds(byte idMain, byte idSub, uint idUnknown)
        {
            this.idMain = idMain;
            this.idSub = idSub;
            this.idUnknown = idUnknown;
        }
    }

}
