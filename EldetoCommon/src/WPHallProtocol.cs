/*
 * Defines the fixed-layout messages exchanged with the hall server. Each class derives from
 * BasePacker and overrides packMsgBody for outgoing data, unpackMsgBody for incoming data, or
 * both, calling packField/unpackField once per field. Text travels in fixed byte buffers that
 * properties turn into strings through Utils. Repeated records travel as a 1024-byte buffer plus a
 * count, which ItemsHelper.GetItems expands into typed items. Customer-info replies can arrive in
 * several chunks, which WPServer_GameCustomerInfo_Resp.UpdateItemsAll joins in the static
 * WPServer_GameCustomerInfo_Resp_All.
 */
using System;
using System.Collections.Generic;
using Eldeto.Common;

namespace Eldeto.Common
{
    /// <summary>
    /// Incoming hint from the server: a bit-flag word, a string id and a 256-byte UTF-8 text. _SIZE
    /// matches the summed widths, 2 + 2 + 256 = 260.
    /// </summary>
    [Serializable]
    public class WP_WPServer_Hint_Msg_Ex : BasePacker
    {
        public const int _SIZE = 260;

        public UInt16 flag;
        public UInt16 strid;
        private Byte[] hintStr = new Byte[256];

        /// <summary>
        /// Single-bit values meant to be tested against flag, so several hints can be set in one
        /// message; for example flag 5 carries both HTEX_CUTREASON and HTEX_STRONGBOX.
        /// </summary>
        public enum OP
        {
            HTEX_CUTREASON = 1,			// 有断线原因
            HTEX_CHAT_BAN = 2,		// 禁言消息提示
            HTEX_STRONGBOX = 4,	// 保险柜操作提示
                HTEX_IRECHARGE = 8,		// 充值提示
                HTEX_CLOSEROOM = 16,	// 封桌提示
                HTEX_CUTSERVER = 32,		// 断线通知登录服
                HTEX_GAMEFRAME = 64,	// 框架消息
                HTEX_CHG_BANK_PSW_RES = 128,	// 修改银行密码的返回
                HTEX_PERFECT_AWARD = 256,     // 完善资料奖励
        };

        /// <summary>
        /// Tests only the lowest bit of flag: flag 3 gives true and flag 2 gives false. The other
        /// OP bits have no property and must be masked by hand.
        /// </summary>
        public bool isCutReason
        {
            get { return (flag & (UInt16)OP.HTEX_CUTREASON) != 0; }
        }

        public string HintString
        {
            get
            {
                // Decoded again on every read from the raw buffer, so the result follows any later
                // unpack into hintStr.
                return Utils.Utf8BytesToUtf8String(hintStr);
            }
        }

        public override string ToString()
        {
            // The text is formatted through HintString, so the log shows the decoded message
            // rather than the byte array.
            return string.Format("{0}: {1}, {2}, {3}", base.ToString(), flag, strid, HintString);
        }

        /// <summary>
        /// Fields are read in the order they are declared, and the fixed buffer is filled in place
        /// instead of being replaced.
        /// </summary>
        protected override void unpackMsgBody()
        {
            unpackField(out flag);
            unpackField(out strid);
            unpackField(hintStr);
        }
    };


    /// <summary>
    /// Incoming chat or notice message. _SIZE matches the summed widths: 1 + 1 + 2 + 4 + 64 + 4 + 4
    /// + 4 + 768 = 852.
    /// </summary>
    [Serializable]
    public class WPServer_Message : BasePacker
    {
        public const int _SIZE = 852;

        /// <summary>
        /// 32 * 2 = 64 bytes reserved for the color text.
        /// </summary>
        private const int ROOM_CHAT_COLO_LEN = (32 * 2);
        private const int ROOM_CHAT_INFO_LEN = 768;
        public byte byChatType;
        public byte byChatArea;
        public UInt16 wTime;
        public UInt32 dwServerID;
        public byte[] strColor = new byte[ROOM_CHAT_COLO_LEN];
        public UInt32 dwBord;
        public UInt32 dwUserData0;
        public UInt32 dwUserData1;
        public byte[] strInfo = new byte[ROOM_CHAT_INFO_LEN];

        /// <summary>
        /// Bit values for byChatArea, so one message can target several areas; for example 0x03
        /// covers both the hall top and the game top.
        /// </summary>
        public enum EM_CHAT_AREA
        {
            EM_CHAT_AREA_HALL_TOP = 0x01,
            EM_CHAT_AREA_GAME_TOP = 0x02,
            EM_CHAT_AREA_POPUP = 0x04
        }

        /// <summary>
        /// Plain values for byChatType. Only one of them applies to a message, unlike the area
        /// bits.
        /// </summary>
        public enum EM_CHAT_TYPE
        {
            EM_CHAT_TYPE_SYSTEM = 0,	// 系统信息
            EM_CHAT_TYPE_MATCH = 1,	// 比赛信息
            EM_CHAT_TYPE_BUGLE = 2,	// 大喇叭信息
            EM_CHAT_TYPE_GM = 3 // GM通知
        };

        /// <summary>
        /// The two arrays are passed without out, so their preallocated lengths (64 and 768) decide
        /// how many bytes each one takes.
        /// </summary>
        protected override void unpackMsgBody()
        {
            unpackField(out byChatType);
            unpackField(out byChatArea);
            unpackField(out wTime);
            unpackField(out dwServerID);
            unpackField(strColor);
            unpackField(out dwBord);
            unpackField(out dwUserData0);
            unpackField(out dwUserData1);
            unpackField(strInfo);
        }

        /// <summary>
        /// The color arrives as text in the 64-byte buffer and is only decoded here, not parsed.
        /// </summary>
        public string Color
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strColor);
            }
        }

        public string TextMsg
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strInfo);
            }
        }
    };

    /// <summary>
    /// Outgoing request to join or leave the hall queue. Its 1 + 4 + 1 = 6 bytes match _SIZE.
    /// </summary>
    [Serializable]
    public class WPServer_HallQueneJoin : BasePacker
    {
        public const int _SIZE = 6;

        public byte bIsQuene;
        public Int32 iMinMoney;
        public byte byReason;

        /// <summary>
        /// Only packing is overridden, so this type is built and sent, never read back.
        /// </summary>
        protected override void packMsgBody()
        {
            packField(bIsQuene);
            packField(iMinMoney);
            packField(byReason);
        }
    };

    /// <summary>
    /// Single-byte reply to a queue request. byResult holds one RES value.
    /// </summary>
    [Serializable]
    public class WPServer_HallQueneJoinResult : BasePacker
    {
        public const int _SIZE = 1;
        /// <summary>
        /// Codes 0x04 to 0x07 all mean the player left the queue and differ only in the reason.
        /// 0x01 and 0x02 mean the player is in the queue.
        /// </summary>
        public enum RES
        {
            eRes_SuccessIn = 0x01,					//	成功排队
            eRes_AlreadyIn = 0x02,					//  已经排队
            eRes_CanNotQuit = 0x03,						//  不能退
            eRes_SuccessQuit = 0x04,						//  退队成功  无协商
            eRes_SuccessQuit_Seat = 0x05,						//  没有空位
            eRes_SuccessQuit_Arrange = 0x06,						//  协商时协商不成功
            eRes_SuccessQuit_TimeOut = 0x07,						//  协商超时
        };

        public byte byResult;

        protected override void unpackMsgBody()
        {
            unpackField(out byResult);
        }
    };

    /// <summary>
    /// Queue status counters. 2 + 2 + 2 + 1 = 7 bytes, and the class can be both packed and
    /// unpacked in the same field order.
    /// </summary>
    [Serializable]
    public class WPServer_HallQueneInfo : BasePacker
    {
        public const int _SIZE = 7;

        public UInt16 wQueneUsers;
        public UInt16 wMinUsers;
        public UInt16 wAgreeUsers;
        public byte bArrangeSucess;

        protected override void packMsgBody()
        {
            packField(wQueneUsers);
            packField(wMinUsers);
            packField(wAgreeUsers);
            packField(bArrangeSucess);
        }

        protected override void unpackMsgBody()
        {
            unpackField(out wQueneUsers);
            unpackField(out wMinUsers);
            unpackField(out wAgreeUsers);
            unpackField(out bArrangeSucess);
        }
    };

    /// <summary>
    /// Outgoing agreement flag. It is paired with WPServer_HallQuene_Confirm, which carries the
    /// same single byte in the other direction.
    /// </summary>
    [Serializable]
    public class WPServer_HallQuene_ConfirmReq : BasePacker
    {
        public const int _SIZE = 1;

        public byte bAgree;

        protected override void packMsgBody()
        {
            packField(bAgree);
        }
    };

    /// <summary>
    /// Incoming counterpart of WPServer_HallQuene_ConfirmReq, holding the same bAgree byte.
    /// </summary>
    [Serializable]
    public class WPServer_HallQuene_Confirm : BasePacker
    {
        public const int _SIZE = 1;

        public byte bAgree;

        protected override void unpackMsgBody()
        {
            unpackField(out bAgree);
        }
    };

    /// <summary>
    /// Login-server message holding a length word and a 1024-byte text block.
    /// </summary>
    [Serializable]
    public class WPServer_GSLoginMsg : BasePacker
    {
        public const int _SIZE = 2 + 1024; // 1026

        public UInt16 wSize;
        public byte[] chrDBOutput = new byte[1024];

        /// <summary>
        /// Decodes the whole 1024-byte buffer and does not use wSize to cut it.
        /// </summary>
        public string ChrDBOutput
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(chrDBOutput);
            }
        }

        protected override void packMsgBody()
        {
            packField(wSize);
            packField(chrDBOutput);
        }

        protected override void unpackMsgBody()
        {
            unpackField(out wSize);
            unpackField(chrDBOutput);
        }
    };

    /// <summary>
    /// Player and rank pair for entering a final match, 4 + 4 = 8 bytes. The same order is used for
    /// packing and unpacking.
    /// </summary>
    [Serializable]
    public class WPServer_EnterFinalMatch : BasePacker
    {
        public const int _SIZE = 8;

        public uint dwUserID;
        public int iRank;

        protected override void packMsgBody()
        {
            packField(dwUserID);
            packField(iRank);
        }

        protected override void unpackMsgBody()
        {
            unpackField(out dwUserID);
            unpackField(out iRank);
        }
    };

    // 请求排行榜
    [Serializable]
    public class WPServer_MatchRankReq : BasePacker
    {
        /// <summary>
        /// Four 4-byte integers, 16 bytes in all. rankNum sits between the server id and the
        /// reserved word.
        /// </summary>
        public const int _SIZE = 16;

        public int iGameID;
        public int iServerID;
        public int rankNum;
        public int iReserved1;

        protected override void packMsgBody()
        {
            packField(iGameID);
            packField(iServerID);
            packField(rankNum);
            packField(iReserved1);
        }

        protected override void unpackMsgBody()
        {
            unpackField(out iGameID);
            unpackField(out iServerID);
            unpackField(out rankNum);
            unpackField(out iReserved1);
        }
    }

    /// <summary>
    /// One ranking entry. It is expanded from WPServer_MatchRankList.chrDBOutput by ItemsHelper
    /// rather than received as a message of its own.
    /// </summary>
    [Serializable]
    public class RankInfo : BasePacker
    {
        public const int _SIZE = 11;

        public UInt32 dwUserID;
        public UInt16 iRank;
        public byte[] _strNickName = new byte[33];
        public UInt32 dwMoney;

        /// <summary>
        /// Unlike the declaration, dwMoney is read before the nickname buffer, and the buffer is
        /// passed with out.
        /// </summary>
        protected override void unpackMsgBody()
        {
            unpackField(out dwUserID);
            unpackField(out iRank);
            unpackField(out dwMoney);
            unpackField(out _strNickName);
        }


        /// <summary>
        /// Decodes whatever _strNickName holds after unpacking.
        /// </summary>
        public string strNickName
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(_strNickName);
            }
        }
    };

    // 提供排行榜
    [Serializable]
    public class WPServer_MatchRankList : BasePacker
    {
        /// <summary>
        /// Ranking list reply. _SIZE matches the summed widths, 4 + 4 + 2 + 2 + 1024 = 1036.
        /// </summary>
        public const int _SIZE = 1036;

        /// <summary>
        /// Bits for flag that mark a part of a list sent in several messages: the head, the body or
        /// the tail.
        /// </summary>
        public enum eLFlag
        {
            eLFlag_Head = 0x01,
            eLFlag_Body = 0x02,
            eLFlag_Tail = 0x04,
        };

        public int iGameID;
        public int iServerID;
        public UInt16 flag;
        public UInt16 wNum;
        public byte[] chrDBOutput = new byte[1024];

        /// <summary>
        /// Rebuilt from the raw buffer on every access. wNum tells ItemsHelper how many RankInfo
        /// records to take from chrDBOutput.
        /// </summary>
        public List<RankInfo> Items
        {
            get { return ItemsHelper.GetItems<RankInfo>(chrDBOutput, wNum); }
        }

        protected override void unpackMsgBody()
        {
            unpackField(out iGameID);
            unpackField(out iServerID);
            unpackField(out flag);
            unpackField(out wNum);
            unpackField(chrDBOutput);
        }
    }

    /// <summary>
    /// Request for bind information. Its only field is a reserved 4-byte word, so _SIZE is 1 * 4 =
    /// 4.
    /// </summary>
    [Serializable]
    public class WPServer_Get_BindInfo : BasePacker
    {
        public const int _SIZE = 1 * 4;

        public UInt32 dwReserved1;

        protected override void packMsgBody()
        {
            packField(dwReserved1);
        }

        protected override void unpackMsgBody()
        {
            unpackField(out dwReserved1);
        }
    };

    /// <summary>
    /// One bind record taken from WPServer_Get_BindInfo_Res_2._list. 4 + 16 + 4 + 33 = 57 bytes.
    /// </summary>
    [Serializable]
    public class BindItem : BasePacker
    {
        public const int _SIZE = 57;

        /// <summary>
        /// dTime is an Int32 and dwIP an unsigned 32-bit value. Neither is converted here into a
        /// date or an address.
        /// </summary>
        public int dTime;
        public byte[] _strBindCode = new byte[16];
        public UInt32 dwIP;
        public byte[] _strArea = new byte[33];

        protected override void unpackMsgBody()
        {
            unpackField(out dTime);
            unpackField(_strBindCode);
            unpackField(out dwIP);
            unpackField(_strArea);
        }

        public string strBindCode
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(_strBindCode);
            }
        }

        public string strArea
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(_strArea);
            }
        }
    };

    /// <summary>
    /// Bind-info reply. res holds a RES code, and iNum with _list feeds the Items property.
    /// </summary>
    [Serializable]
    public class WPServer_Get_BindInfo_Res_2 : BasePacker
    {
        public const int _SIZE = 10;

        /// <summary>
        /// The codes are 0, 2 and 4, not consecutive, so test res against the named values rather
        /// than as a range.
        /// </summary>
        public enum RES
        {
            enSuccess = 0,   //成功
            enLoginFail = 2,   //暂未登录
            enDBFail = 4,   //数据库失败
        }
        ;

        public byte res;
        public UInt32 userId;
        public Int32 iNum;
        public byte[] _list = new byte[1024];

        /// <summary>
        /// Decoded again on each access. iNum is a signed count handed straight to ItemsHelper
        /// together with the 1024-byte _list.
        /// </summary>
        public List<BindItem> Items
        {
            get { return ItemsHelper.GetItems<BindItem>(_list, iNum); }
        }

        protected override void unpackMsgBody()
        {
            unpackField(out res);
            unpackField(out userId);
            unpackField(out iNum);
            unpackField(_list);
        }
    }

    /// <summary>
    /// A 4-byte record holding only a user id. It is expanded from
    /// WPServer_Mobile_Bind_UserID._list.
    /// </summary>
    [Serializable]
    public class ITEM : BasePacker
    {
        public const int _SIZE = 4;

        public UInt32 userID;

        protected override void unpackMsgBody()
        {
            unpackField(out userID);
        }
    }

    /// <summary>
    /// Lists the user ids bound to a mobile number: 4 + 16 + 4 + 1024 = 1048 bytes.
    /// </summary>
    [Serializable]
    public class WPServer_Mobile_Bind_UserID : BasePacker
    {
        public const int _SIZE = 1048;

        public UInt32 myUserID;
        public byte[] _strMobile = new byte[16];
        public Int32 iNum;
        public byte[] _list = new byte[1024];

        public string strMobile
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(_strMobile);
            }
        }

        /// <summary>
        /// Each ITEM takes 4 bytes. iNum says how many are read from _list.
        /// </summary>
        public List<ITEM> Items
        {
            get { return ItemsHelper.GetItems<ITEM>(_list, iNum); }
        }

        protected override void unpackMsgBody()
        {
            unpackField(out myUserID);
            unpackField(_strMobile);
            unpackField(out iNum);
            unpackField(_list);
        }
    }



    /// <summary>
    /// Outgoing third-party login request. Every text field is a fixed buffer, and only packing is
    /// overridden.
    /// </summary>
    [Serializable]
    public class WPServer_Login_3rdParty : BasePacker
    {
        /// <summary>
        /// The constant is the literal sum of the field widths listed in the comment. Changing a
        /// buffer length means updating this sum too.
        /// </summary>
        public const int _SIZE = 2 + 2 + 33 + 33 + 16 + 65 + 256 + 256 + 128; // 791

        public UInt16 wLoginType;
        public UInt16 wThirdPartyType;	//emLoginType3rd，第三方登录类型
        byte[] psw = new byte[33];
        byte[] id = new byte[33];
        byte[] szBindCode = new byte[16];
        /// <summary>
        /// A signed-byte buffer. The constructors fill it by passing the array to
        /// CSecurity.GetMachineNum.
        /// </summary>
        sbyte[] szMachineNumber = new sbyte[65];
        byte[] strCommonInput = new byte[256];				// 通用数据集
        byte[] strSpecialInput = new byte[256];			// 专用数据集
        byte[] strProxyInput = new byte[128];				// 扩展数据集

        /// <summary>
        /// The packing order is the declaration order. The two type words come first, then the
        /// seven buffers.
        /// </summary>
        protected override void packMsgBody()
        {
            packField(wLoginType);
            packField(wThirdPartyType);
            packField(psw);
            packField(id);
            packField(szBindCode);
            packField(szMachineNumber);
            packField(strCommonInput);
            packField(strSpecialInput);
            packField(strProxyInput);
        }

        /// <summary>
        /// The setter copies the encoded bytes to the start of psw and leaves later bytes
        /// untouched. Array.CopyTo throws if the encoded value is longer than the 33-byte buffer.
        /// </summary>
        public string Password
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(psw);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(psw, 0);
            }
        }

        public string Name
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(id);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(id, 0);
            }
        }

        public string BindCode
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(szBindCode);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(szBindCode, 0);
            }
        }

        /// <summary>
        /// The getter returns an empty string in every case, so ToString never shows the real
        /// machine number.
        /// </summary>
        public string MachineNumber
        {
            get
            {
                return "";
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(szMachineNumber, 0);
            }
        }

        public string CommonInput
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strCommonInput);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(strCommonInput, 0);
            }
        }

        public string SpecialInput
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strSpecialInput);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(strSpecialInput, 0);
            }
        }

        public string ProxyInput
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strProxyInput);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(strProxyInput, 0);
            }
        }

        /// <summary>
        /// Only the low byte is kept in both directions. The setter stores (byte)value into the
        /// 16-bit field, and the getter casts that field back through byte.
        /// </summary>
        public emLoginType3rd LoginType3rd
        {
            set
            {
                wThirdPartyType = (byte)value;
            }
            get
            {
                return (emLoginType3rd)(byte)wThirdPartyType;
            }
        }

        /// <summary>
        /// A write-only property. Assigning it rebuilds wLoginType from 640 and the 64 bit only, so
        /// a 1024 bit set by a constructor is cleared. For example, true gives 704 and false gives
        /// 640.
        /// </summary>
        public bool IsVisitor
        {
            set
            {
                wLoginType = (ushort)(640 | (value ? 64 : 0));
            }
        }

        /// <summary>
        /// The password is written as a literal "***" so the encoded value never reaches logs.
        /// </summary>
        public override string ToString()
        {
           return string.Format("{0}: {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}",
               base.ToString(), 
               wLoginType, 
               wThirdPartyType, 
               "***", 
               Name, 
               BindCode, 
               MachineNumber, 
               CommonInput,
               SpecialInput,
               ProxyInput);
        }

        /// <summary>
        /// Overload taking the raw 16-bit third-party type, which is stored without the byte
        /// truncation used by LoginType3rd.
        /// </summary>
        public WPServer_Login_3rdParty(
            UInt16 loginType3rd,
            string name,
            string password,
            bool isVisitor,
            string bindCode,
            string machineNumber = "",
            string commonInput = "",
            string specialInput = "",
            string proxyInput = "")
        {
            // Combines the fixed 640 with optional bits: a visitor adds 64 and
            // HallLogic.login_with_mobile adds 1024. A visitor with mobile login gives 640 | 64 |
            // 1024 = 1728.
            wLoginType = (UInt16)(640 | (isVisitor ? 64 : 0) | (HallLogic.login_with_mobile ? 1024 : 0));
            wThirdPartyType = loginType3rd;
            // psw receives the output of CSecurity.GetEncodePassword, not the plain text.
            Password = CSecurity.GetEncodePassword(password);
            Name = name;
            BindCode = bindCode;
            CommonInput = commonInput;
            SpecialInput = specialInput;
            ProxyInput = proxyInput;
            // The machine number comes from CSecurity.GetMachineNum writing into the buffer
            // directly, not from the machineNumber argument.
            CSecurity.GetMachineNum(szMachineNumber);
        }

        /// <summary>
        /// Overload taking the enum. The value is narrowed to a byte before it is stored in
        /// wThirdPartyType.
        /// </summary>
        public WPServer_Login_3rdParty(
            emLoginType3rd loginType3rd,
            string name,
            string password,
            bool isVisitor,
            string bindCode, 
            string machineNumber = "", 
            string commonInput = "", 
            string specialInput = "", 
            string proxyInput = "")
        {
            wLoginType = (UInt16)(640 | (isVisitor ? 64 : 0) | (HallLogic.login_with_mobile ? 1024 : 0));
            wThirdPartyType = (byte)loginType3rd;
            // Logs the login type, the computed login word and the name before the password is
            // set.
            Debug.LogTimeErr(">>>==={0}, {1}, {2}", loginType3rd, wLoginType, name);
            Password = CSecurity.GetEncodePassword(password);
            Name = name;
            BindCode = bindCode;
            CommonInput = commonInput;
            SpecialInput = specialInput;
            ProxyInput = proxyInput;
            CSecurity.GetMachineNum(szMachineNumber);
        }
    }

    /// <summary>
    /// Third-party data reply: a state byte followed by 1024 bytes of text, 1 + 1024 = 1025.
    /// </summary>
    [Serializable]
    public class WPServer_3rdPartyData_Common : BasePacker
    {
        public const int _SIZE = 1 + 1024; // 1025
        
        public byte byState;
        byte[] listInfo = new byte[1024];

        protected override void unpackMsgBody()
        {
            unpackField(out byState);
            unpackField(listInfo);
        }

        public string Info
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(listInfo);
            }
        }
    }

    /// <summary>
    /// Adds no fields and keeps the parent's layout and unpacking. It exists only as a separate
    /// message type.
    /// </summary>
    [Serializable]
    public class WPServer_3rdPartyData_Special : WPServer_3rdPartyData_Common
    {
        public const int _SIZE = 1 + 1024; // 1025
    }

    [Serializable]
    public class WPServer_3rdPartyData_Proxy : BasePacker
    {
        /// <summary>
        /// The proxy variant splits the same 1024-byte region into 33 + 33 + 958, so the total is
        /// still 1 + 1024 = 1025, as in the other two variants.
        /// </summary>
        public const int _SIZE = 1 + 33 + 33 + 958; // 1025

        public byte byState;
        byte[] strPswMd5 = new byte[33];
        byte[] strName = new byte[33];
        byte[] listInfo = new byte[1024 - 33 - 33];

        /// <summary>
        /// Unpacks the two 33-byte fields ahead of the remaining 958 bytes of info, so changing
        /// either length moves the start of the info text.
        /// </summary>
        protected override void unpackMsgBody()
        {
            unpackField(out byState);
            unpackField(strPswMd5);
            unpackField(strName);
            unpackField(listInfo);
        }

        public string PswMd5
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strPswMd5);
            }
        }
        
        public string Name
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strName);
            }
        }

        public string Info
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(listInfo);
            }
        }
    }

    /// <summary>
    /// Request for common user info. The gameId is 2 bytes and the others 4 bytes each, 14 in all.
    /// The two user-data values default to 0.
    /// </summary>
    [Serializable]
    public class WPServer_Get_CommonInfo : BasePacker
    {
        public const int _SIZE = 2 + 4 * 3; // 14

        public UInt32 dwUserID;    // 用户ID
        public UInt16 wGameID;     // 游戏ID
        public Int32 iUserData0;  // 用户自定义
        public Int32 iUserData1;  // 用户自定义

        public WPServer_Get_CommonInfo(uint uid, ushort gameId, int usrData0 = 0, int usrData1 = 0)
        {
            dwUserID = uid;
            wGameID = gameId;
            iUserData0 = usrData0;
            iUserData1 = usrData1;
        }

        protected override void packMsgBody()
        {
            packField(dwUserID);
            packField(wGameID);
            packField(iUserData0);
            packField(iUserData1);
        }
    }

    /// <summary>
    /// Common-info reply of ten 4-byte integers, 40 bytes, unpacked in declaration order.
    /// </summary>
    [Serializable]
    public class WPServer_CommonInfo_Res : BasePacker
    {
        public const int _SIZE = 4 * 10; // 40

        public enum _RES
        {
            eSuccess = 0,
            eFail = -1
        };

        public int iRes;
        public int iUserID;
        public int iMoney;
        public int iBankMoney;
        public int iScore;
        public int iWin;
        public int iLose;
        public int iDraw;
        public int iRunAway;
        public int iDrop;

        protected override void unpackMsgBody()
        {
            unpackField(out iRes);
            unpackField(out iUserID);
            unpackField(out iMoney);
            unpackField(out iBankMoney);
            unpackField(out iScore);
            unpackField(out iWin);
            unpackField(out iLose);
            unpackField(out iDraw);
            unpackField(out iRunAway);
            unpackField(out iDrop);
        }

        /// <summary>
        /// Only a result of exactly 0 counts as success. -1 and any other value are failures.
        /// </summary>
        public bool Success
        {
            get
            {
                return iRes == (int)_RES.eSuccess;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} : {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}",
                                 base.ToString(),
                                 iRes,
                                 iUserID,
                                 iMoney,
                                 iBankMoney,
                                 iScore,
                                 iWin,
                                 iLose,
                                 iDraw,
                                 iRunAway,
                                 iDrop);
        }
    }

#region 完善资料
	/// <summary>
	/// Request for the user profile, sending the user id and a reserved integer given by the
	/// caller.
	/// </summary>
	[Serializable]
    public class WPServer_UserData_Req : BasePacker
    {
        public const int _SIZE = 4 * 2;
        public uint dwUserId;   // 用户ID
        public Int32 iReserved; // 保留

        public WPServer_UserData_Req(uint userId, int res)
        {
            dwUserId = userId;
            iReserved = res;
        }

        protected override void packMsgBody()
        {
            packField(dwUserId);
            packField(iReserved);
        }

		public override string ToString ()
		{
			return string.Format("{0}: {1}, {2}", base.ToString(), dwUserId, iReserved);
		}
    }

	/// <summary>
	/// Profile record decoded from WPServer_UserData_Resp through Utils.BytesToStruct. It has ten
	/// 4-byte fields, 40 bytes.
	/// </summary>
	[Serializable]
	public class Plugin_UserData : BasePacker
	{
        public const int _SIZE = 4 * 10; // 40

		public uint dwUserId;         // 用户ID

        public Int32 iLogo;           // logo图片索引值
        public Int32 iLoginNameCnt;   // 更新登录账号次数
        public Int32 iNickNameCnt;    // 更新昵称次数
        public Int32 iPwdCnt;         // 更新账号密码次数
        public Int32 iMobileBindState;// 手机绑定状态 (0未绑定1已绑定)
		public Int32 iPerfectAward;   // 完善资料奖励信息 (0会员未领取完善资料奖励1可领取完善资料奖励2已领取完善资料奖励)
        public Int32 iGoldPoint;      // 钱包 (单位为分，玩家当前拥有点数)
        public Int32 iVip;            // 钱包（0未开通，非0，参考数据库字段IVip，可进一步判断IVip是否过期）
        public Int32 iVipExpired;     // 钱包（过期时间）

        protected override void unpackMsgBody()
        {
            unpackField(out dwUserId);

            unpackField(out iLogo);
            unpackField(out iLoginNameCnt);
            unpackField(out iNickNameCnt);
            unpackField(out iPwdCnt);
            unpackField(out iMobileBindState);
            unpackField(out iPerfectAward);
            unpackField(out iGoldPoint);
            unpackField(out iVip);
            unpackField(out iVipExpired);
		}

		/// <summary>
		/// 当前是否为vip用户.
		/// </summary>
		public bool IsVip
		{
			// Requires a non-zero iVip and a server time, taken from the static
			// WP_WPServer_ServerTimeResp.tmSvrNow, earlier than iVipExpired. With iVip 1, expiry
			// 1000 and server time 1000, the result is already false.
			get { return iVip != 0 && WP_WPServer_ServerTimeResp.tmSvrNow < iVipExpired;}
		}

        /// <summary>
        /// 是否有修改过.
        /// </summary>
        public bool HasModified
        {
            // True only when all four counters are positive, so a single count of 0 makes it
            // false.
            get { return iLoginNameCnt > 0 && iNickNameCnt > 0 && iPwdCnt > 0 && iMobileBindState > 0; }
        }

		/// <summary>
		/// 是否有完善资料奖励.
		/// </summary>
		public bool HasAward
		{
			// True for both 1 (can claim) and 2 (already claimed), as given by the iPerfectAward
			// field comment. Only 0 gives false.
			get { return iPerfectAward > 0;}
		}

		/// <summary>
		/// VIP剩余有效时间.
		/// </summary>
		public int SecondsExpired
		{
			// Returns 0 whenever IsVip is false, so the result is never negative. With expiry 1000
			// and server time 400 it returns 600.
			get {return !IsVip ? 0 : iVipExpired - (int)WP_WPServer_ServerTimeResp.tmSvrNow;}
		}

		public override string ToString()
		{
            return string.Format("{0} : userId={1}, logo={2}, cntName={3}, cntNick={4}, cntPsw={5}, sttBind={6}, perfectAward={7}, HasModified={8}, HasAward={9}, GoldPoint={10}, Vip={11}/{12}", base.ToString(), dwUserId, iLogo, iLoginNameCnt, iNickNameCnt, iPwdCnt, iMobileBindState, iPerfectAward, HasModified, HasAward, iGoldPoint, iVip, iVipExpired);
		}
	}

	/// <summary>
	/// Profile reply whose whole 1000-byte body is kept raw and converted to Plugin_UserData on
	/// demand.
	/// </summary>
	[Serializable]
	public class WPServer_UserData_Resp : BasePacker
	{
		public const int _SIZE = 1000;

		public Plugin_UserData UserData
		{
			// Converts the buffer again on every read, so each access and each ToString call
			// repeats the conversion.
			get { return (Plugin_UserData)Utils.BytesToStruct(strProperty, typeof(Plugin_UserData)); }
		}
		
		byte[] strProperty = new byte[1000];

		protected override void unpackMsgBody()
		{
			unpackField(strProperty);
		}	

		public override string ToString ()
		{
			return string.Format("{0} :: {1}", base.ToString(), UserData);
		}
	}
	#endregion 完善资料

#region logo相关
	/// <summary>
	/// Outgoing request to change the avatar index, 4 bytes.
	/// </summary>
	[Serializable]
	public class WPServer_ChangeLogo : BasePacker
	{
		public const int _SIZE = 4;

		public Int32 iLogo;

		public WPServer_ChangeLogo(int index)
		{
			iLogo = index;
		}

		protected override void packMsgBody()
		{
			packField(iLogo);
		}
	}

	/// <summary>
	/// Reply to a logo change: a result code and the logo index, 4 + 4 = 8 bytes.
	/// </summary>
	[Serializable]
	public class WPServer_ChangeLogo_Resp : BasePacker
	{
		public const int _SIZE = 8;

		public Int32 iResult;
		public Int32 iLogo;
		
		public bool Success
		{
			// Success is judged against WPApiError.enResult_OK, not against a literal.
			get {return iResult == (Int32)WPApiError.enResult_OK;}
		}

		protected override void unpackMsgBody()
		{
			unpackField(out iResult);
			unpackField(out iLogo);
		}
	}
#endregion logo相关

	// 获取指定类型附加信息
	[Serializable]
	public class WPServer_Get_GameCustomerInfo : BasePacker
	{
		/// <summary>
		/// Same layout as WPServer_Get_CommonInfo: 4 + 2 + 4 + 4 = 14 bytes.
		/// </summary>
		public const int _SIZE = 2 + 4 * 3; // 14

		public UInt32 dwUserID;    // 用户ID
		public UInt16 wGameID;     // 游戏ID
		public Int32 iUserData0;  // 用户自定义
		public Int32 iUserData1;  // 用户自定义

		public WPServer_Get_GameCustomerInfo(uint uid, ushort gameId, int usrData0 = 0, int usrData1 = 0)
		{
			dwUserID = uid;
			wGameID = gameId;
			iUserData0 = usrData0;
			iUserData1 = usrData1;
		}

		protected override void packMsgBody()
		{
			packField(dwUserID);
			packField(wGameID);
			packField(iUserData0);
			packField(iUserData1);
		}
	}

	/// <summary>
	/// One chunk of customer info: user id, state bits and 1024 bytes of text, 4 + 1 + 1024 = 1029.
	/// </summary>
	[Serializable]
	public class WPServer_GameCustomerInfo_Resp : BasePacker
	{
		public const int _SIZE = 4 * 1 + 1 * 1 + 1024; // 1029

		public int                  iUserID;
		public byte                 byState;
		public byte[]    strInfo = new byte[1024];

		protected override void unpackMsgBody()
		{
			unpackField(out iUserID);
			unpackField(out byState);
			unpackField(strInfo);
		}

		public string Info
		{
			get
			{
				return Utils.Utf8BytesToUtf8String(strInfo);
			}
		}

		/// <summary>
		/// The state byte is read as bits: 2 marks the first chunk, 4 a middle chunk and 8 the
		/// last. State 10 sets both IsBegin and IsEnd, so a single chunk can open and close a
		/// transfer.
		/// </summary>
		public bool IsBegin
		{
			get
			{
				return (byState & 2) != 0;
			}
		}
		
		public bool IsMiddle
		{
			get
			{
				return (byState & 4) != 0;
			}
		}

		public bool IsEnd
		{
			get
			{
				return (byState & 8) != 0;
			}
		}

		public override string ToString()
		{
			// Shows the three state bits as letters, with a dot for each bit that is clear. State
			// 10 prints as <H|.|T>.
			return string.Format("{0} : {1}, {2}<{3}|{4}|{5}>, {6}", 
								 base.ToString(), 
								 iUserID, 
								 byState, IsBegin ? "H" : ".", IsMiddle ? "B" : ".", IsEnd ? "T" : ".", 
								 Info);
		}

		/// <summary>
		/// Hands this chunk to the static accumulator. A message whose begin and end bits are both
		/// set produces a complete result at once.
		/// </summary>
		public void UpdateItemsAll()
		{
			Debug.Log("UpdateItemsAll: xml={0}", Info);

			WPServer_GameCustomerInfo_Resp_All.AddXml(iUserID, Info, IsBegin, IsEnd);
		}
	}

	/// <summary>
	/// Shared static accumulator for chunked customer info. All callers share one buffer, one user
	/// id and one end flag.
	/// </summary>
	[Serializable]
	public static class WPServer_GameCustomerInfo_Resp_All
	{
		private static bool _isEnd;
		private static int _usrId;
		public static string Xml;

		public static bool IsEnd
		{
			get
			{
				return _isEnd;
			}
		}

		public static int UserId
		{
			get
			{
				return _usrId;
			}
		}

		/// <summary>
		/// A begin chunk replaces Xml and any other chunk is appended to it. The user id and end
		/// flag are always overwritten by the latest call. Chunks "a" (begin), "b" and "c" (end)
		/// leave Xml as "abc" with IsEnd true. Only the final call sets IsEnd.
		/// </summary>
		public static void AddXml(int userId, string xml, bool isBegin, bool isEnd)
		{
			_usrId = userId;
			Xml = isBegin ? xml : Xml + xml;
			_isEnd = isEnd;
		}
	}

#region 监听服务器广播消息

	/// <summary>
	/// Server broadcast message. Its fields total 1 + 1 + 2 + 4 + 4 + 4 + 4 + 768 = 788 bytes,
	/// matching _SIZE.
	/// </summary>
	[Serializable]
	public class WPServer_Broadcast_Msg : BasePacker
	{
		public const int _SIZE = 788;

        /// <summary>
        /// Values follow on from SYSTEM = 0, so MOBILE is 5. Inserting a member would shift every
        /// later value.
        /// </summary>
        public enum EM_CHAT_TYPE
        {
            SYSTEM = 0,			// 系统信息
              JINJISAI,			// 锦标赛相关
              USERCHAT,    		// 用户自己发送
              BUGLE,				// 大喇叭信息
              GM,					// GM消息
              MOBILE,               // 充值消息
            };

        /// <summary>
        /// Bit values for byChatArea, so one broadcast can target several areas at once.
        /// </summary>
        public enum EM_CHAT_AREA
        {
            HALL_CHAT = 0x01,			// 大厅聊天消息
              GAME_CHAT = 0x02,    		// 游戏聊天消息
              GAME_HORSE = 0x04,   		// 上端聊天消息
              GAME_STATIC = 0x08,			// 右上角 GameStatic
              GAME_MOBILE = 0x10,		// 充值消息
            };

		private const int ROOM_CHAT_INFO_LEN = 768;

		public byte byChatType;
		public byte byChatArea;
		public UInt16 wIsTop;
		public Int32 iSortID;
		public UInt32 dwUserID;
		public UInt32 dwTime;
        public UInt32 dwUserData1;
		public byte[] strInfo = new byte[ROOM_CHAT_INFO_LEN];

		/// <summary>
		/// A direct cast. A byte outside the declared members gives an unnamed enum value rather
		/// than an error.
		/// </summary>
		public EM_CHAT_TYPE ChatType
		{
			get 
			{
				return (EM_CHAT_TYPE)byChatType;
			}
		}
		
		/// <summary>
		/// A combination such as 0x03 casts to a value with no single name, so test it by bits.
		/// </summary>
		public EM_CHAT_AREA ChatArea
		{
			get 
			{
				return (EM_CHAT_AREA)byChatArea;
			}
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}, {2}, isTop={3}, sortId={4}, userId={5}, time={6}, {7}, {8}", 
				base.ToString(), ChatType, ChatArea, wIsTop, iSortID, dwUserID, dwTime, dwUserData1, TextMsg);
		}

		public string TextMsg
		{
			get
			{
				return Utils.Utf8BytesToUtf8String(strInfo);
			}
		}

		protected override void unpackMsgBody()
		{
			unpackField(out byChatType);
			unpackField(out byChatArea);
			unpackField(out wIsTop);
			unpackField(out iSortID);
			unpackField(out dwUserID);
			unpackField(out dwTime);
            unpackField(out dwUserData1);
			unpackField(strInfo);
		}
	}

	#endregion

	#region 完善资料的奖励
	/// <summary>
	/// Request for perfect-profile award information. A parameterless constructor is provided
	/// alongside the one taking the reserved value.
	/// </summary>
	[Serializable]
	public class WPServer_PerfectAwardInfo_Req : BasePacker
	{
		public const int _SIZE = 4 * 1;
		public Int32 iReserved; // 保留

		public WPServer_PerfectAwardInfo_Req() {}
		public WPServer_PerfectAwardInfo_Req(int res)
		{
			iReserved = res;
		}

		protected override void packMsgBody()
		{
			packField(iReserved);
		}
	}

	/// <summary>
	/// One award entry of three 4-byte integers, 12 bytes, expanded from
	/// WPServer_PerfectAwardInfo_Resp.strData.
	/// </summary>
	[Serializable]
	public class PerfectAwardUnit : BasePacker
	{
		/// <summary>
		/// PROP is 0x64, decimal 100, so the values are not contiguous.
		/// </summary>
		public enum AwardType
		{
			JETTON = 0x01,		// 游戏豆奖励
			SILVER = 0x02,		// 游戏币奖励
			GOLDMONEY = 0x03,	// 充值卡道具奖励
            SCORE = 0x04,	// 积分
			PROP = 0x64	// 道具奖励
		};

		public const int _SIZE = 4 * 3;

		public Int32 iType;	// 奖励类别(见AWARD_TYPE)
		public Int32 iID;	// 奖励ID(目前只有道具ID有效)
		public Int32 iNum;	// 数量

		/// <summary>
		/// Casts iType directly, so unknown codes come back as unnamed enum values.
		/// </summary>
		public AwardType awardType
		{
			get
			{
				return (AwardType)iType;
			}
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}({2}), {3}, {4}", base.ToString(), iType, (AwardType)iType, iID, iNum);
		}

		protected override void unpackMsgBody()
		{
			unpackField(out iType);
			unpackField(out iID);
			unpackField(out iNum);
		}
	}

	/// <summary>
	/// Award list reply: a 4-byte count and 1024 bytes of packed PerfectAwardUnit entries.
	/// </summary>
	[Serializable]
	public class WPServer_PerfectAwardInfo_Resp : BasePacker
	{
		public const int _SIZE = 4 + 1024;

		public Int32 iNum;
		private byte[] strData		= new byte[1024];

		/// <summary>
		/// Each entry takes 12 bytes, so a count of 3 takes the first 36 bytes of strData.
		/// </summary>
		public List<PerfectAwardUnit> Items
		{
			get
			{
				return ItemsHelper.GetItems<PerfectAwardUnit>(strData, iNum);
			}
		}

		public override string ToString()
		{
			// Formatting goes through FmtHelper with the decoded list, which rebuilds the items on
			// each call.
			return FmtHelper.ToString(base.ToString(), Items);
		}

		protected override void unpackMsgBody()
		{
			unpackField(out iNum);
			unpackField(strData);
		}
	}
	#endregion
}
