/*
 * Requests the server notice list and decodes the reply. WPServer_Notice_Req packs four ints.
 * WPServer_Notice_Resp unpacks a header and a buffer of WP_Notice_Node records, which can be
 * returned ordered by index. Each notice node has a fixed 492-byte layout, with its text fields
 * decoded from UTF-8 buffers on demand.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Eldeto.Common
{
    /// <summary>
    /// 登着后获取服务器公告列表请求
    /// </summary>
    [Serializable]
	public class WPServer_Notice_Req : BasePacker
	{
        public WPServer_Notice_Req( int userID, int gameID, int curIndex, int userData ){
            this.iUserID = userID;
            this.iGameID = gameID;
            this.iCurIndex = curIndex;
            this.iUserData = userData;
        }

		public override string ToString() {
			return string.Format("{0}: {1}, {2}, {3}, {4}", base.ToString(), this.iUserID, this.iGameID, this.iCurIndex, this.iUserData);
		}

		protected override void packMsgBody() {
			// Four 4-byte ints in this order: user, game, current index, user data. That gives 16
			// bytes, the value of _SIZE.
			this.packField(this.iUserID);
			this.packField(this.iGameID);
			this.packField(this.iCurIndex);
			this.packField(this.iUserData);
		} // packBody

        public const int _SIZE = 16;

        public int iUserID;			//玩家ID
        public int iGameID;			//游戏ID，不指定填若为-1将返回大厅公告
        public int iCurIndex;		//当前获得到的公告最新ID，需置为0
        public int iUserData;		            //保留
	}//WPServer_Notice_Req
    /*--------------------------------------------------------------------*/
    /// <summary>
    /// 单条公告结构，用途需查看具体message
    /// </summary>
    [Serializable]
	public class WP_Notice_Node : BasePacker, ISelfSize
	{

        /// <summary>
        /// TITLE sizes both strTime and strTitle at 48 bytes. BODY sizes strBody at 384 bytes.
        /// </summary>
        private enum EM_NOTICE_LEN
        {
            /// <summary>
            /// 公告标题最大长度
            /// </summary>
            TITLE = 48 ,
            BODY = 384,
        }

        public override string ToString() {
            return string.Format("{0}: index={1}, id={2}, {3}, {4}, time={5}, title={6}, body={7}",  
                base.ToString(), this.iIndex, 
                this.iNoticeId, SourceType, ShowType, this.Time, 
                this.Title, this.Body);
        }

        protected override void unpackMsgBody() {
            // Two 4-byte ints, four single bytes, then the 48-byte time, 48-byte title and
            // 384-byte body. That gives 8+4+48+48+384 = 492, the value of _SIZE.
            this.unpackField(out this.iIndex);                  //公告索引 公告列表按照倒叙排列，即：公告1是最新的公告，已0为上限，如果前端一直记录着到公告ID，那么index就不需要的视同，但如果重新连接服务器，将会更新到全部公告，而需要做好对公告列表的重构工作
            this.unpackField(out this.iNoticeId);				        //公告id，公告id一致(且包括公告source一致)
            this.unpackField(out this.bySendType);				        //公告发送源
            this.unpackField(out this.byShowType);				        //公告展现形式
            this.unpackField(out this.byUserData0);

            this.unpackField(out this.byUserData1);
            unpackField(this.strTime);						//公告发送时间
            unpackField(this.strTitle);					    //公告标题
            unpackField(this.strBody);                      //公告主体
        }

        private byte[] strTime = new byte[(int)EM_NOTICE_LEN.TITLE];
        private byte[] strTitle = new byte[(int)EM_NOTICE_LEN.TITLE];
        private byte[] strBody = new byte[(int)EM_NOTICE_LEN.BODY];



        public const int _SIZE = 492;
        public int iIndex;              //公告索引 公告列表按照倒叙排列，即：公告1是最新的公告，已0为上限，如果前端一直记录着到公告ID，那么index就不需要的视同，但如果重新连接服务器，将会更新到全部公告，而需要做好对公告列表的重构工作
	    public int iNoticeId;				        //公告id，公告id一致(且包括公告source一致)
        private byte bySendType;				        //公告发送源
        private byte byShowType;				        //公告展现形式
        private byte byUserData0;
        private byte byUserData1;



        public string Time {
            get { return Utils.Utf8BytesToUtf8String(this.strTime); }
        }					    //公告发送时间
        public string Title {
            get { return Utils.Utf8BytesToUtf8String(this.strTitle); }
        }					    //公告标题
        public string Body {
            get { return Utils.Utf8BytesToUtf8String(this.strBody); }
        } //公告主体

        /// <summary>
        /// Both source and show bytes are cast unchanged to their enums, so unknown values pass
        /// through unnamed.
        /// </summary>
        public EM_SOURCE_TYPE SourceType {
            get { return (EM_SOURCE_TYPE)(this.bySendType); }
        }			        //公告发送源
        public EM_SHOW_TYPE ShowType { get { return (EM_SHOW_TYPE)this.byShowType; } }				        //公告展现形式

        /// <summary>
        /// Every node has the same width, so GetSize returns the constant 492.
        /// </summary>
        public int GetSize() { return _SIZE; }



    }//WP_Notice_Node
    /*--------------------------------------------------------------------*/
    /// <summary>
    /// 公告响应
    /// </summary>
    [Serializable]
	public class WPServer_Notice_Resp : HeadBodyTail<WP_Notice_Node>
	{
        public int iUserID;                   //用户ID客户端做一次验证使用


        protected override void unpackMsgBody() {
            // Unlike the match responses, the flag and count come before the user id. The notice
            // records then fill buff.
            this.unpackField(out this.flag);
            this.unpackField(out this.bNum);
            this.unpackField(out this.iUserID);
            unpackField (buff);
        }

        public override string ToString() {
            return string.Format("{0}: userId={1}, {2}", base.ToString(), this.iUserID, FmtHelper.ToString("ItemsSorted: ", this.ItemsSorted));
        }

        public List<WP_Notice_Node> ItemsSorted {
            // A new NodeComparer sorts the list returned by Items in place on every read, and that
            // same list is returned. The stored order therefore changes as a side effect of
            // reading this property.
            get{ NodeComparer comparer = new NodeComparer(); this.Items.Sort(comparer); return this.Items;}
        }

        [Serializable]
        private class NodeComparer : IComparer<WP_Notice_Node>
        {
            #region IComparer<WP_Notice_Node 成员

            /// <summary>
            /// Orders by iIndex from highest to lowest. For example, indices 1, 3, 2 sort to 3, 2,
            /// 1. Equal indices return 0, and List.Sort does not guarantee to keep their relative
            /// order.
            /// </summary>
            public int Compare(WP_Notice_Node x, WP_Notice_Node y)
            {
                if (x.iIndex != y.iIndex)
                {
                    if (x.iIndex > y.iIndex)
                        return -1;
                    else
                        return 1;
                }
                return 0;
            }

            #endregion
        }

        public const int _SIZE = 1024;

        private const int LOCAL_ARR_LEN = 1000;

    }//WPServer_Notice_Resp
}
