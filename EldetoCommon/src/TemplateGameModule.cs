/*
 * Game module for a template game that decodes one message type through Lua. HandleMessagesUnknown
 * checks the header length and steps past the header. For id pair 18/250 it unpacks the body with
 * LuaMsgManager and passes the result to HandleMessages, leaving other ids unhandled. Outgoing
 * script messages go through the inherited m_packer.
 */
using System;

namespace Eldeto.Common
{
    public class TemplateGameModule : BaseModule
    {
        //同game相关的命令要重新注册路由
        private Pub.TMsgIds ms_ids = new Pub.TMsgIds(0, 0, true, 0);//临时用一个，模板游戏不需要与服务器密切交互

        /// <summary>
        /// Overwrites idMain and idSub of the ids created with (0, 0, true, 0); the other two
        /// values stay as created.
        /// </summary>
        public TemplateGameModule(byte idMain, byte idSub)
        {
            ms_ids.idMain = idMain;
            ms_ids.idSub = idSub;
        }

        public TemplateGameModule()
            : this(0, 0)
        {
        }

        protected override bool HandleMessagesUnknown(byte[] data, int length, int offset = 0, Eldeto.Pub.CMsgIds cids = null)
        {
            if (cids == null) return false;

            MsgHead head = new MsgHead(data, offset);
            // head.size is compared against the whole buffer length including the header, so a
            // short buffer is rejected before any unpacking.
            if (head.size > length)
            {
                //报文不完整
                Debug.Log("xxx Error xxx. length Not Enough. expact:{0}, actually:{1}", head.size, length);
                return false;
            }
            // From here on, length and offset describe only the body after the header.
            length -= MsgHead.SIZE;
            offset += MsgHead.SIZE;
            if (cids.ids.Equals(new Pub.TMsgIds(18, 250, false, 0)))
            {
                // 18,250可以用lua共下行和解包 LuaMsgManager
                var LuaMsg = LuaMsgManager.Singleton.Unpack(data, length, offset);
                if (LuaMsg != null)
                {
                    Debug.LogTime("      LuaMsg: idMain={0}, idSub={1}, msg={2}", cids.ids.idMain, cids.ids.idSub, LuaMsg);
                    //下面函数内需执行完
                    HandleMessages(cids, LuaMsg);
                }
                else
                {
                    Debug.LogTime("      LuaMsg: idMain={0}, idSub={1}, object = <null>", cids.ids.idMain, cids.ids.idSub);
                }
                // Returns true for 18/250 even when Unpack gives null, so that pair counts as
                // taken either way.
                return true;
            }
            else//按正常的协议处理？
            {
                Debug.Log(" nolua ");
                return false;
            }
        }

        public bool SendScriptMsg(object msgObj, int timeout = 100)
        {
            // Returns true whatever SendMsgUnknown does; m_packer is not declared in this class,
            // so it comes from BaseModule.
            m_packer.SendMsgUnknown(msgObj);
            return true;
        }

        public bool RegisterGameMsg(uint gameId, string fullName)
        {
            return true;
        }
    }
}
