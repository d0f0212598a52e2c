/*
 * Runs a TCP client connection: Connect blocks up to ten seconds, then starts a background thread
 * that reads from the socket and hands each chunk to the receive callback. Close, Connect and the
 * receive thread share m_socket and m_recvThread under m_lock. When the thread ends, it compares
 * its own socket with m_socket to decide whether the loss was caused by Close (stay silent) or by
 * the peer or an error (report it). Every instance writes the last error into the one static
 * ConnError, and StopRecvThread closes every instance that has connected.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using static Eldeto.Pub;

namespace Eldeto.Common
{
    /// <summary>
    /// TCP客户端: 同步连接(有超时), 接收线程把收到的数据块交给CbOnReceive.
    /// 对方断开或读出错时以CbOnDisconnect(false, ...)报告; 自己Close()的不报告.
    /// </summary>
    public class SySocket
    {
        /// <summary>
        /// After this wait the connect counts as failed with "timeout", and the half-open socket is
        /// closed.
        /// </summary>
        private const int CONNECT_TIMEOUT_MS = 10000;
        /// <summary>
        /// One Receive returns at most this many bytes, so a large message reaches the receive
        /// callback in several chunks.
        /// </summary>
        private const int RECV_BUF_SIZE = base_def.SOCKET_BUFFER;

        // 所有的连接, StopRecvThread用
        private static readonly List<SySocket> s_sockets = new List<SySocket>();
        /// <summary>
        /// This is shared by all instances, so it holds whichever error was written last. A
        /// successful Connect clears it to "".
        /// </summary>
        private static volatile string s_connError = "";

        private CbOnReceive m_onReceive;
        private CbOnError m_onError;
        private CbOnSendOk m_onSendOk;
        private CbOnConnect m_onConnect;
        private CbOnDisconnect m_onDisconnect;

        /// <summary>
        /// m_lock guards the socket and thread pair, m_connectLock serializes Connect calls on one
        /// object, and m_sendLock keeps the bytes of concurrent Sends from interleaving.
        /// </summary>
        private readonly object m_lock = new object();
        private readonly object m_connectLock = new object();
        private readonly object m_sendLock = new object();
        private Socket m_socket;        // 当前连接, 没有时为null
        private Thread m_recvThread;

        /// <summary>
        /// 最近一次连接或通信出错的说明
        /// </summary>
        public static string ConnError { get { return s_connError; } }

        public SySocket(CbOnReceive onReceive, CbOnError onError, CbOnSendOk onSendOk, CbOnConnect onConnect, CbOnDisconnect onDisconnect)
        {
            m_onReceive = onReceive;
            m_onError = onError;
            m_onSendOk = onSendOk;
            m_onConnect = onConnect;
            m_onDisconnect = onDisconnect;
        }

        public bool Connected
        {
            get { return m_socket != null; }
        }

        public bool Connect(string host, int port, CbOnConnect onConnect)
        {
            // A callback passed to this call replaces the one given to the constructor, for this
            // call only.
            CbOnConnect cb = onConnect != null ? onConnect : m_onConnect;
            // host and port are passed by ref, so the values used and reported below are whatever
            // Pub.ResolveHost leaves in them.
            Pub.ResolveHost(ref host, ref port);

            // 同一对象上的连接依次进行
            lock (m_connectLock)
            {
                // Any earlier connection is dropped through Close, so no disconnect callback is
                // raised for it.
                Close();

                Socket sock = new Socket(SocketType.Stream, ProtocolType.Tcp);
                sock.NoDelay = true;
                string err = null;
                try
                {
                    Task t = sock.ConnectAsync(host, port);
                    // Wait returns false when the timeout elapses. A failed connect surfaces as an
                    // exception from Wait instead.
                    if (!t.Wait(CONNECT_TIMEOUT_MS))
                    {
                        err = "timeout";
                    }
                }
                catch (Exception e)
                {
                    // Wait wraps connect errors in AggregateException, so the inner message is
                    // reported when there is one.
                    err = (e is AggregateException && e.InnerException != null) ? e.InnerException.Message : e.Message;
                }

                if (err != null)
                {
                    s_connError = string.Format("[{0}:{1}] {2}", host, port, err);
                    Debug.LogTimeErr("Connect failed {0}", s_connError);
                    try { sock.Close(); } catch (Exception) { }
                    if (m_onError != null) { m_onError(SocketResult.ConnectFailed, s_connError); }
                    // On failure both the error callback and the connect callback run, and the
                    // connect callback gets an empty address string.
                    if (cb != null) { cb(false, SocketResult.ConnectFailed, host, ""); }
                    return false;
                }

                s_connError = "";
                string ipPort = sock.RemoteEndPoint != null ? sock.RemoteEndPoint.ToString() : host + ":" + port;
                // The thread captures this socket, so that later it can tell whether it is still
                // the current connection.
                Thread th = new Thread(() => recvLoop(sock));
                th.IsBackground = true;
                th.Name = "SySocket.Recv " + ipPort;
                // The socket is published before the thread starts, so the check at the end of
                // recvLoop sees it as current.
                lock (m_lock)
                {
                    m_socket = sock;
                    m_recvThread = th;
                }
                lock (s_sockets)
                {
                    if (!s_sockets.Contains(this)) { s_sockets.Add(this); }
                }
                th.Start();
                Debug.LogTime("Connected {0}:{1} ({2})", host, port, ipPort);

                // The callback runs on the calling thread while the connect lock is held, so a
                // Connect from another thread on this object waits until it returns.
                if (cb != null) { cb(true, SocketResult.OK, host, ipPort); }
                return true;
            }
        }

        public bool Send(byte[] data, int len)
        {
            // The socket is read once, so a Close during the send does not change which socket is
            // used.
            Socket sock = m_socket;
            if (sock == null)
            {
                return false;
            }

            try
            {
                lock (m_sendLock)
                {
                    int sent = 0;
                    // Socket.Send may accept fewer bytes than asked, so the loop continues until
                    // all len bytes are out. With len 0, nothing is sent and the success callback
                    // still runs.
                    while (sent < len)
                    {
                        sent += sock.Send(data, sent, len - sent, SocketFlags.None);
                    }
                }
            }
            catch (Exception e)
            {
                // A failed send is reported but the connection is not closed here. The callback
                // gets the exception message without the "send: " prefix.
                s_connError = "send: " + e.Message;
                Debug.LogTimeErr("Send failed: {0}", e.Message);
                if (m_onError != null) { m_onError(SocketResult.SendFailed, e.Message); }
                return false;
            }

            if (m_onSendOk != null) { m_onSendOk(true, SocketResult.OK, len); }
            return true;
        }

        /// <summary>
        /// 主动断开: 不报告断线
        /// </summary>
        public void Close()
        {
            Socket sock;
            Thread th;
            // Taking the socket and thread out under the lock makes a second Close, or the ending
            // receive thread, see null.
            lock (m_lock)
            {
                sock = m_socket;
                th = m_recvThread;
                m_socket = null;
                m_recvThread = null;
            }
            if (sock == null)
            {
                return;
            }

            // Shutting down and closing the socket unblocks the pending Receive in recvLoop. That
            // loop then finds m_socket no longer equal to its socket and exits without reporting.
            try { sock.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            try { sock.Close(); } catch (Exception) { }
            // Joining is skipped when Close runs on the receive thread itself, e.g. from the
            // receive callback. Otherwise the wait is capped at one second.
            if (th != null && th != Thread.CurrentThread)
            {
                th.Join(1000);
            }
        }

        /// <summary>
        /// 停止所有接收线程(关闭所有连接)
        /// </summary>
        public static void StopRecvThread()
        {
            SySocket[] all;
            lock (s_sockets)
            {
                // The list is copied so that each Close runs outside the static lock.
                all = s_sockets.ToArray();
            }
            foreach (SySocket s in all)
            {
                s.Close();
            }
        }

        private void recvLoop(Socket sock)
        {
            byte[] buffer = new byte[RECV_BUF_SIZE];
            // These defaults are used when Receive returns 0, meaning the peer closed the
            // connection in an orderly way.
            SocketResult result = SocketResult.Closed;
            string info = "closed by server";

            while (true)
            {
                int n;
                try
                {
                    n = sock.Receive(buffer);
                }
                catch (Exception e)
                {
                    result = SocketResult.ReceiveFailed;
                    info = e.Message;
                    break;
                }
                // Returning 0 means the peer has closed the connection and ends the loop with the
                // Closed result.
                if (n <= 0)
                {
                    break;
                }

                // Each chunk is copied because the buffer is reused by the next Receive while the
                // callback may still hold the data.
                byte[] chunk = new byte[n];
                Buffer.BlockCopy(buffer, 0, chunk, 0, n);
                try
                {
                    if (m_onReceive != null) { m_onReceive(true, SocketResult.OK, n, chunk); }
                }
                catch (Exception e)
                {
                    // An exception from the callback is logged and reading goes on, so a handler
                    // error does not end the connection.
                    Debug.LogTimeErr("OnReceive: {0}", e);
                }
            }

            // 自己Close()的连接不报告
            lock (m_lock)
            {
                // If the socket is no longer current, Close or a newer Connect replaced it, and
                // the loss is not reported.
                if (m_socket != sock)
                {
                    return;
                }
                m_socket = null;
                m_recvThread = null;
            }
            try { sock.Close(); } catch (Exception) { }

            s_connError = info;
            Debug.LogTimeErr("Connection lost: {0}", info);
            try
            {
                // Both callbacks run on the receive thread. The error callback gets the same
                // result and text as the disconnect path.
                if (m_onError != null) { m_onError(result, info); }
                if (m_onDisconnect != null) { m_onDisconnect(false, result); }
            }
            catch (Exception e)
            {
                Debug.LogTimeErr("OnDisconnect: {0}", e);
            }
        }
    }
}
