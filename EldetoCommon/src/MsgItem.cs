/*
 * Holds one message as a main and sub ID byte pair plus a payload object. Clone copies only this
 * wrapper, so the copy shares the original payload. The Clone(object) overload casts first, which
 * lets items come straight from a non-generic queue.
 */
using System;

namespace Eldeto.Common
{
    [Serializable]
    public class MsgItem : ICloneable
    {
        public byte idMain { get; set; } // main ID
        public byte idSub { get; set; } // sub ID
        public object msg { get; set; } // object msg or structure

        public MsgItem(byte idMain, byte idSub, object msg)
        {
            this.idMain = idMain;
            this.idSub = idSub;
            this.msg = msg;
        }

        // for debug
        public override string ToString()
        {
            // IDs print as two-digit uppercase hex, so 10 appears as 0A.
            return string.Format("idMain={0:X2}, idSub={1:X2}, {2}", idMain, idSub, msg);
        }

        #region ICloneable Members
        public object Clone()
        {
            return new MsgItem(idMain, idSub, msg);
        }

        public static MsgItem Clone(MsgItem item)
        {
            return (MsgItem)item.Clone();
        }

        public static MsgItem Clone(object obj)
        {
            return (MsgItem)((MsgItem)obj).Clone();
        }
        #endregion
    }
}
