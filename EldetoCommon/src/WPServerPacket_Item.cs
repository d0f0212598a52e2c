/*
 * Defines item messages: two inbound configuration lists decoded into a generic base, plus
 * use-item requests and their replies. Requests pack their Int32 fields in declaration order, and
 * replies unpack theirs in that same order, so field order is the wire layout. A use request names
 * the item either by raw number or by the item enum.
 */
using System;

namespace Eldeto.Common
{
#pragma warning disable 169

    //
    //道具
    //

    [Serializable]
    public class WPServer_ItemConfigInfo : HeadBodyTail<ItemConfigData>
    {
        public const int _SIZE = 1024;

        /// <summary>
        /// Reads the count, the flag and then the item buffer, all declared in the generic base, in
        /// that order.
        /// </summary>
        protected override void unpackMsgBody()
        {
            unpackField(out bNum);
            unpackField(out flag);
            unpackField(buff);
        }
    }
    
    [Serializable]
    public class WPServer_ItemEffectConfigInfo : HeadBodyTail<ItemEffect>
    {
        public const int _SIZE = 1026;

        protected override void unpackMsgBody()
        {
            unpackField(out bNum);
            unpackField(out flag);
            unpackField(buff);
        }
    }
    
    [Serializable]
    public class WPServer_UserItemReq : BasePacker
    {
        public const int _SIZE = 4;
        public Int32 iReserved;		// 保留 

        public WPServer_UserItemReq()
        {
        }

        public WPServer_UserItemReq(int reserved)
        {
            iReserved = reserved;
        }
        protected override void packMsgBody()
        {
            packField(iReserved);
        }
    }

    // 使用道具
    [Serializable]
    public class WPServer_UseItemReq : BasePacker
    {
        /// <summary>
        /// Twelve bytes: the item ID followed by two Int32 parameters, which default to 0.
        /// </summary>
        public const int _SIZE = 12;
        public Int32 iItemID;
        public Int32 iParam1;
        public Int32 iParam2;

        protected override void packMsgBody()
        {
            packField(iItemID);
            packField(iParam1);
            packField(iParam2);
        }
        public WPServer_UseItemReq()
        {
        }

        public WPServer_UseItemReq(int id, int param1 = 0, int param2 = 0)
        {
            iItemID = id;
            iParam1 = param1;
            iParam2 = param2;
        }

        public WPServer_UseItemReq(ENUM_PROPS_ID id, int param1 = 0, int param2 = 0)
            : this((int)id, param1, param2)
        {
        }
    }

    // 使用道具回应
    [Serializable]
    public class WPServer_UseItemResp : BasePacker
    {
        public const int _SIZE = 8;
        public int iItemID;
        public int iResult;

        /// <summary>
        /// Only a result code of 0 counts as success; any other value, negative included, is
        /// failure.
        /// </summary>
        public bool Success { get { return iResult == 0; } }
        public ENUM_PROPS_ID PropId { get { return (ENUM_PROPS_ID)iItemID; } }

        protected override void unpackMsgBody()
        {
            unpackField(out iItemID);
            unpackField(out iResult);
        }
        public override String ToString()
        {
            // For item 5 with result 0 this gives the type name, then "5, 0(v)"; a nonzero result
            // shows x.
            return String.Format("{0}: {1}, {2}({3})", this.GetType(), iItemID, iResult, Success ? "v" : "x");
        }
    }

#pragma warning restore 169
}
