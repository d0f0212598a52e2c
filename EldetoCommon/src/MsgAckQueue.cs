/*
 * Single shared queue carrying acks from the unpacking thread to the task thread, with the queue
 * object as its monitor. Add enqueues and pulses all waiters. Take waits once, bounded by the
 * timeout, and returns null on timeout, stop or a bare pulse, so callers loop. Wake pulses without
 * adding anything.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Eldeto.Common
{
    /// <summary>
    /// 应答队列: 拆包线程放入, 任务线程取出
    /// </summary>
    public class MsgAckQueue
    {
        public static readonly MsgAckQueue Singleton = new MsgAckQueue();

        private readonly Queue<MsgAck> m_queue = new Queue<MsgAck>();

        private MsgAckQueue() { }

        public void Add(MsgAck ack)
        {
            lock (m_queue)
            {
                m_queue.Enqueue(ack);
                Monitor.PulseAll(m_queue);
            }
        }

        public void Clear()
        {
            lock (m_queue)
            {
                m_queue.Clear();
            }
        }

        /// <summary>
        /// 取出一个应答, 没有时最多等timeoutMs毫秒; 超时, 被Wake()唤醒或stopped()为true时返回null
        /// </summary>
        internal MsgAck Take(int timeoutMs, Func<bool> stopped)
        {
            lock (m_queue)
            {
                if (m_queue.Count == 0 && timeoutMs > 0 && !stopped())
                {
                    Monitor.Wait(m_queue, timeoutMs);
                }
                // stopped is checked again after waking, so a stop wins and any pending ack stays
                // queued.
                return m_queue.Count > 0 && !stopped() ? m_queue.Dequeue() : null;
            }
        }

        /// <summary>
        /// 唤醒等待应答的任务线程(停止任务时)
        /// </summary>
        internal void Wake()
        {
            lock (m_queue)
            {
                Monitor.PulseAll(m_queue);
            }
        }
    }
}
