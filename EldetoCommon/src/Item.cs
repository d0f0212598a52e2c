/*
 * Defines fixed-layout packets for the server. The two requests and the item-use request serialize
 * their fields in packMsgBody, and the broadcast message fills its fields in unpackMsgBody. String
 * fields are fixed-size UTF-8 byte arrays: setters encode text into them and getters decode them.
 * Each _SIZE equals the sum of the field widths that the packer methods write or read.
 */
using System;
using System.Collections.Generic;


namespace Eldeto.Common
{
    #region 物品作用结果接收请求
    /// <summary>
    /// 请求比赛服务器列表
    /// </summary>
    [Serializable]
    public class WPServer_MatchServerList_Req : BasePacker
    {
        public WPServer_MatchServerList_Req() {
        }

        public WPServer_MatchServerList_Req( string tgid ){
            this.TGID = tgid;
        }

        protected override void packMsgBody() {
            this.packField(strTGID);
        }

        /// <summary>
        /// Encoding is given a limit of one less than the buffer length, so 49 for this 50-byte
        /// field. The copy therefore never writes the final byte of strTGID.
        /// </summary>
        public string TGID { set { Utils.Utf8StringToUtf8Bytes(value, this.strTGID.Length - 1).CopyTo(this.strTGID, 0); } }

        private byte[] strTGID = new byte[50];   // 渠道ID

        public const int _SIZE = 50;
    }

    /// <summary>
    /// 请求服务器信息终端请求
    /// </summary>
    [Serializable]
    public class WPServer_UserEffectList_Req : BasePacker
    {
        public WPServer_UserEffectList_Req( int userId){
            this.iTargetUserID = userId;
        }
        protected override void packMsgBody() {
            this.packField(iTargetUserID);
        }

        public const int _SIZE = 4;
        public int iTargetUserID;
    }

	/// <summary>
	/// 广播消息，由服务端自动发送
	/// </summary>
	[Serializable]
	public class WPServer_BroadcastEX_Msg : BasePacker{
		
		/// <summary>
		/// Sum of the unpacked fields: 1 (byChatType) + 4 + 4 + 4 (the three ints) + 384 (strInfo)
		/// = 397.
		/// </summary>
		public const int _SIZE = 397;
		
		public enum EM_CHAT_TYPE
		{
			SYSTEM,		//系统公告
			BUGLE,		//喇叭
			SINGLE,		//私聊
		}
		
		private const int LOCAL_MES_LEN = 384;
		
		public byte byChatType;
		public int iTime;
		public int iUserData0;					//依消息类型而异
		public int iUserData1;                     //依消息类型而异
		private byte[] strInfo = new byte[LOCAL_MES_LEN];
		
		public EM_CHAT_TYPE ChatType{
			// Casts the raw byte directly, so 0, 1 and 2 map to SYSTEM, BUGLE and SINGLE. Any
			// larger byte yields an enum value with no name.
			get { return (EM_CHAT_TYPE)this.byChatType;}
		}
		
		public string Body{get{ return Utils.Utf8BytesToUtf8String (this.strInfo);}}
		
		public override string ToString() {
			return string.Format("{0}: {1}({2}), {3}, {4}, {5}, {6})", base.ToString(), 
			                     byChatType, ChatType, iTime, iUserData0, iUserData1, Body);
		}
		
		/// <summary>
		/// The order of these reads sets the byte layout. The type byte comes first and the
		/// 384-byte text comes last.
		/// </summary>
		protected override void unpackMsgBody() {
			this.unpackField(out this.byChatType);
			this.unpackField(out this.iTime);
			this.unpackField(out this.iUserData0);
			this.unpackField(out this.iUserData1);
			unpackField (this.strInfo);                       
		}
	}






    /// <summary>
    /// 带字符串参数的物品使用请求
    /// </summary>
    [System.Serializable]
    public class WPServer_UseItemReqWithStr : BasePacker
    {
        public WPServer_UseItemReqWithStr( int itemId, string param)
        {
            this.iItemID = itemId;
            this.Param = param;
        }

        protected override void packMsgBody()
        {
            this.packField(iItemID);
            this.packField(strParam);
        } // packBody

        private const int CHAT_DATA_LEN = 256;

        public int iItemID;			//待使用的物品ID
        private byte[] strParam = new byte[CHAT_DATA_LEN];	//指定物品数据，此字段与物品功能相关


        /// <summary>
        /// The limit is one less than the buffer length, so at most 255 encoded bytes go into the
        /// 256-byte strParam.
        /// </summary>
        public string Param{ set { Utils.Utf8StringToUtf8Bytes(value, this.strParam.Length - 1).CopyTo(this.strParam, 0); } }

        /// <summary>
        /// 4 bytes for iItemID plus 256 for strParam, matching the two packField calls.
        /// </summary>
        public const int _SIZE = 260;
    }
    #endregion
}
