/*
 * Turns the raw receive stream into decoded messages on a dedicated thread. Add appends bytes,
 * cuts out every complete frame, XORs its body and queues it. The unpack thread waits on the same
 * m_lock and takes frames in arrival order. It passes each frame to dispatch, which decodes it by
 * id and calls the handlers given to StartUnpack. The buffer, queue, handlers and thread state are
 * only touched under m_lock, and Monitor.PulseAll wakes the waiting thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Eldeto.Common
{
    /// <summary>
    /// 收包: 拼接收到的数据流, 按消息头的长度(含4字节头)切出报文, 解密消息体,
    /// 由自己的拆包线程按到达顺序拆包并交给处理函数
    /// </summary>
    public class MsgPktManager
    {
        public static readonly MsgPktManager Singleton = new MsgPktManager();

        /// <summary>
        /// Every body byte is XORed with this value; the four header bytes are left as they
        /// arrived.
        /// </summary>
        internal const byte XOR_KEY = 123;

        private readonly object m_lock = new object();
        /// <summary>
        /// Holds the bytes after the last complete frame until the rest arrives; it grows on demand
        /// and is never shrunk.
        /// </summary>
        private byte[] m_stream = new byte[0x10000];   // 未切完的数据
        private int m_streamLen = 0;
        private readonly Queue<byte[]> m_frames = new Queue<byte[]>();  // 已解密的完整报文(含头)

        private Thread m_thread;
        private bool m_running;
        private MsgHandler m_onMsg;
        private MsgHandlerUnknown m_onUnknown;

        private MsgPktManager() { }

        /// <summary>
        /// 加入收到的数据(接收线程调用)
        /// </summary>
        public void Add(byte[] data, int length)
        {
            lock (m_lock)
            {
                // Growth doubles the buffer, or jumps straight to the needed size if doubling is
                // too small: a 0x10000-byte buffer holding 0xFFF0 bytes that receives 0x20 more
                // becomes 0x20000.
                if (m_streamLen + length > m_stream.Length)
                {
                    byte[] bigger = new byte[Math.Max(m_stream.Length * 2, m_streamLen + length)];
                    Buffer.BlockCopy(m_stream, 0, bigger, 0, m_streamLen);
                    m_stream = bigger;
                }
                Buffer.BlockCopy(data, 0, m_stream, m_streamLen, length);
                m_streamLen += length;

                // 切包
                int pos = 0;
                while (m_streamLen - pos >= MsgHead.SIZE)
                {
                    MsgHead head = new MsgHead(m_stream, pos);
                    int size = head.size;
                    // A length below the header size would never advance pos, so the whole
                    // remainder is discarded instead of looping forever.
                    if (size < MsgHead.SIZE)
                    {
                        Debug.LogTimeErr("MsgPktManager: bad head size {0} ({1:X2}-{2:X2}), {3} bytes dropped",
                            size, head.idMain, head.idSub, m_streamLen - pos);
                        pos = m_streamLen;
                        break;
                    }
                    // A frame that is still incomplete stays in the buffer for the next Add.
                    if (m_streamLen - pos < size)
                    {
                        break;
                    }

                    byte[] frame = new byte[size];
                    Buffer.BlockCopy(m_stream, pos, frame, 0, size);
                    // Starting at index 4 keeps the header readable by MsgHead in dispatch.
                    for (int i = MsgHead.SIZE; i < size; i++)
                    {
                        frame[i] ^= XOR_KEY;
                    }
                    m_frames.Enqueue(frame);
                    pos += size;
                }

                if (pos > 0)
                {
                    m_streamLen -= pos;
                    Buffer.BlockCopy(m_stream, pos, m_stream, 0, m_streamLen);
                }

                if (m_frames.Count > 0)
                {
                    // 停止后又收到数据: 重新开始拆包
                    if (!m_running && m_onMsg != null)
                    {
                        Debug.LogTime("MsgPktManager: unpack thread restarted");
                        startThread();
                    }
                    Monitor.PulseAll(m_lock);
                }
            }
        }

        /// <summary>
        /// 清空未处理的数据和报文(断开连接时)
        /// </summary>
        public void ClearAll()
        {
            // The unpack thread keeps running and simply waits for new frames.
            lock (m_lock)
            {
                m_streamLen = 0;
                m_frames.Clear();
            }
        }

        /// <summary>
        /// Replaces both handlers; a running thread picks them up from its next frame, because it
        /// copies them under the lock for each frame.
        /// </summary>
        public void StartUnpack(MsgHandler onMsg, MsgHandlerUnknown onUnknown)
        {
            lock (m_lock)
            {
                m_onMsg = onMsg;
                m_onUnknown = onUnknown;
                if (!m_running)
                {
                    startThread();
                }
            }
        }

        public void StopUnpack()
        {
            Thread th;
            lock (m_lock)
            {
                m_running = false;
                th = m_thread;
                m_thread = null;
                Monitor.PulseAll(m_lock);
            }
            // The join happens outside the lock because the exiting thread must reacquire m_lock.
            // It is skipped when a handler calls StopUnpack on the unpack thread itself, and it
            // waits at most one second.
            if (th != null && th != Thread.CurrentThread)
            {
                th.Join(1000);
            }
        }

        // 调用时已持有m_lock
        private void startThread()
        {
            // m_thread marks the one live loop; any earlier thread sees that it changed and exits.
            m_running = true;
            Thread th = new Thread(unpackLoop);
            th.IsBackground = true;
            th.Name = "MsgPktManager.Unpack";
            m_thread = th;
            th.Start();
        }

        private void unpackLoop()
        {
            while (true)
            {
                byte[] frame;
                MsgHandler onMsg;
                MsgHandlerUnknown onUnknown;
                lock (m_lock)
                {
                    // Rechecking m_thread lets a thread replaced by a restart after StopUnpack end
                    // on its next wake-up instead of competing with the new thread.
                    while (m_running && m_thread == Thread.CurrentThread && m_frames.Count == 0)
                    {
                        Monitor.Wait(m_lock);
                    }
                    if (!m_running || m_thread != Thread.CurrentThread)
                    {
                        return;
                    }
                    frame = m_frames.Dequeue();
                    onMsg = m_onMsg;
                    onUnknown = m_onUnknown;
                }
                // Runs outside the lock so Add can keep queueing frames while a handler works.
                dispatch(frame, onMsg, onUnknown);
            }
        }

        /// <summary>
        /// Decodes a frame only when its id pair maps to a MsgStreamPacker type. Otherwise, or when
        /// no object results, the whole frame (header, decrypted body, offset 0) goes to onUnknown.
        /// A decoding exception is logged and the frame is dropped, and handler exceptions are
        /// caught so the loop keeps running.
        /// </summary>
        private void dispatch(byte[] frame, MsgHandler onMsg, MsgHandlerUnknown onUnknown)
        {
            MsgHead head = new MsgHead(frame, 0);
            int bodyLen = frame.Length - MsgHead.SIZE;

            Type type = null;
            object obj = null;
            try
            {
                type = Dicts.Singleton.GetMsgType(head.idMain, head.idSub);
                if (type != null && typeof(MsgStreamPacker).IsAssignableFrom(type))
                {
                    obj = Utils.BytesToStruct(frame, type, MsgHead.SIZE);
                }
            }
            catch (Exception e)
            {
                Debug.LogTimeErr("=> Unpack {0:X2}-{1:X2} {2} ({3} bytes) failed: {4}", head.idMain, head.idSub, type, bodyLen, e);
                return;
            }

            try
            {
                if (obj != null)
                {
                    Debug.LogTime("=> Recv {0:X2}-{1:X2} {2}", head.idMain, head.idSub, type);
                    if (onMsg != null) { onMsg(head.idMain, head.idSub, obj); }
                }
                else
                {
                    Debug.LogTime("=> Recv Unknown {0:X2}-{1:X2} ({2} bytes)", head.idMain, head.idSub, frame.Length);
                    if (onUnknown != null) { onUnknown(frame, frame.Length, 0, new Pub.CMsgIds(head.idMain, head.idSub, false, 0)); }
                }
            }
            catch (Exception e)
            {
                Debug.LogTimeErr("=> Handler of {0:X2}-{1:X2} {2} threw: {3}", head.idMain, head.idSub, type, e);
            }
        }
    }
}
