/*
 * Defines the match-service messages. Requests pack a user id together with a match or game id.
 * Responses unpack a fixed header followed by raw byte buffers, and unit records are decoded from
 * those buffers. Variable-length parts stay as byte arrays until a property such as UnitData,
 * MatchDetailRespData or MsgData parses them on first access and caches the result. Nested parsing
 * moves one offset through a buffer section by section, so the order in which a constructor reads
 * its sections must match the sender's layout. Types implementing ISelfSize report their encoded
 * length through GetSize, either as a constant or as a fixed part plus a variable part.
 */
using System;
using System.Collections.Generic;


namespace Eldeto.Common
{
    #region 比赛列表
    /// <summary>
    /// 请求比赛列表
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchEntryReq : BasePacker
    {
        /// <summary>
        /// The channel name is stored as UTF-8 in the 64-byte strTGID buffer through the
        /// ChannelName setter.
        /// </summary>
        public MatchSvr_MatchEntryReq( uint userId, ushort gameId, string channelName ) {
            this.dwUserID = userId;
            this.wGameID = gameId;
            this.ChannelName = channelName;
        }

        public override string ToString() {
            return string.Format("{0}: {1}, {2}, {3}",base.ToString(), dwUserID, wGameID, ChannelName);
        }

        /// <summary>
        /// Written in this order: 4-byte user id, 2-byte game id, then the whole 64-byte channel
        /// buffer.
        /// </summary>
        protected override void packMsgBody() {
            this.packField( dwUserID );
            this.packField( wGameID );
            this.packField( strTGID );
        }

        /// <summary>
        /// The setter passes no length argument, so the encoded name must fit in the 64 bytes of
        /// strTGID. The getter decodes the whole buffer.
        /// </summary>
        public string ChannelName {
            get { return Utils.Utf8BytesToUtf8String(strTGID); }
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(this.strTGID, 0); }
        }

        // 其它映射写法
        public string TGID {
            // TGID is a second name for the same strTGID buffer. Reads and writes pass straight
            // through ChannelName.
            get { return ChannelName; }
            set { ChannelName = value; }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public uint dwUserID;

        /// <summary>
        /// 游戏ID
        /// </summary>
        public ushort wGameID;

        private byte[] strTGID = new byte[64];   // 渠道ID

        public const int _SIZE = 7;
    }


    /// <summary>
    /// The flag, bNum and buff fields that this class fills are inherited from HeadBodyTail, which
    /// is parameterised with MatchEntry as its element type.
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchEntryListResp : HeadBodyTail<MatchEntry>
    {
        protected override void unpackMsgBody()
        {
            // Read in this order: user id, flag, entry count into bNum, then the raw entry bytes
            // into buff.
            this.unpackField(out this.dwUserID);
            this.unpackField(out this.flag);
            this.unpackField(out this.bNum);
            unpackField(this.buff);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1} ", base.ToString(), this.dwUserID);
        }

        public uint dwUserID;

        public const int _SIZE = 1024;

    }//MatchSvr_MatchEntryListResp

    /// <summary>
    /// 单个比赛的签报单元信息
    /// </summary>
    [Serializable]
    public class MatchSignUpUnit : BasePacker, ISelfSize
    {
        /// <summary>
        /// Layout: type byte, 4-byte id, 4-byte count, one-byte bool, then a 32-byte name. That
        /// gives 1+4+4+1+32 = 42, the value of _SIZE.
        /// </summary>
        protected override void unpackMsgBody (){
            this.unpackField (out this.cType);
            this.unpackField (out this.cID);
            this.unpackField (out this.cNum);
            this.unpackField (out this.isConsume);
            unpackField (this.strName); 
        }

        /// <summary>
        /// The raw cType byte is cast unchanged to eGameUnitType.
        /// </summary>
        public eGameUnitType GameUnitType{ get { return (eGameUnitType)this.cType; } }
        public string Name{ get { return Utils.Utf8BytesToUtf8String (this.strName);} }
        /// <summary>
        /// Every sign-up unit has the same width, so GetSize returns the constant 42 rather than a
        /// computed length.
        /// </summary>
        public int GetSize() { return _SIZE; }

        public override string ToString(){
            return string.Format("{0}: {1}({2}), id={3}, num={4}, isConsume={5}, {6}", base.ToString(),
                                 this.cType, this.GameUnitType, this.cID, this.cNum, this.isConsume, this.Name);
        }

        public byte cType;
        public int cID;
        public int cNum;
        public bool isConsume;

        private byte[] strName = new byte[32];			 //物品名称[utf-8]

        public const int _SIZE = 42;
    }//MatchSignUpUnit

    /// <summary>
    /// 计时单元
    /// </summary>
    [Serializable]
    public class MatchTime : BasePacker, ISelfSize
    {
        public override string ToString()
        {
            return string.Format("{0}: {1}-{2}-{3} {4}:{5}, {6}", base.ToString(),
                                 this.year, this.month, this.day, this.hour, this.minute, this.week);
        }

        /// <summary>
        /// Only the hour and minute are checked. A time of 00:00 counts as invalid whatever the
        /// date, and 00:01 counts as valid.
        /// </summary>
        public bool IsValid { get { return this.hour!=0 || this.minute!=0;}}

        /// <summary>
        /// A 2-byte year followed by five single bytes: 2+5 = 7 bytes, the value of _SIZE.
        /// </summary>
        protected override void unpackMsgBody()
        {
            this.unpackField(out this.year);
            this.unpackField(out this.month);
            this.unpackField(out this.day);
            this.unpackField(out this.hour);
            this.unpackField(out this.minute);
            this.unpackField(out this.week);
        }

        public int GetSize() { return _SIZE; }

        // 年份 ushort
        public ushort year;
        // 月份 byte
        public byte month;
        // 日期 byte
        public byte day;
        // 小时 byte
        public byte hour;
        // 分钟 byte
        public byte minute;
        // 星期 bit
        public byte week;
        public const int _SIZE = 7;

    }//MatchTime

    /// <summary>
    /// 单个比赛的奖励信息
    /// </summary>
    [System.Serializable]
    public class MatchAwardUnit : BasePacker, ISelfSize
    {
        /// <summary>
        /// Layout: 1-byte type, 2-byte id, 4-byte count, 32-byte name. That gives 1+2+4+32 = 39,
        /// the value of _SIZE.
        /// </summary>
        protected override void unpackMsgBody()
        {
            this.unpackField(out this.aType);
            this.unpackField(out this.aID);
            this.unpackField(out this.aNum);
            unpackField(this.strName);      // 字符串
        }

        public eGameUnitType GameUnitType{ get { return (eGameUnitType)this.aType; } }
        public string Name { get { return Utils.Utf8BytesToUtf8String(this.strName); } }

        public override string ToString() {
            return string.Format("{0}: {1}({2}), {3}, {4}, {5}", base.ToString(), 
                aType, GameUnitType, aID, aNum, Name);
        }

        public int GetSize() { return _SIZE; }

        public byte aType;
        public ushort aID;
        public int aNum;

        private byte[] strName = new byte[32];			 //物品名称[utf-8]

        public const int _SIZE = 39;
    }//MatchAwardUnit

    /// <summary>
    /// 单个奖励排名奖励组
    /// </summary>
    [System.Serializable]
    public class MatchAwardRankUnit : BasePacker , ISelfSize
    {
        /// <summary>
        /// The two 2-byte rank bounds and the award count come first. The award units then follow
        /// inside the 512-byte awardList.
        /// </summary>
        protected override void unpackMsgBody()
        {
            this.unpackField(out this.rankMin);
            this.unpackField(out this.rankMax);
            this.unpackField(out this.awardNum);
            unpackField( this.awardList );
        }

        public List<MatchAwardUnit> Items { 
            // ItemsHelper is called on every read to build awardNum MatchAwardUnit objects from
            // awardList. Nothing is cached in this class.
            get { return ItemsHelper.GetItems<MatchAwardUnit>( this.awardList, this.awardNum); } 
        }

        /// <summary>
        /// Fixed 5 bytes plus 39 per award, where 39 is the width of MatchAwardUnit. For example,
        /// an awardNum of 3 gives 5 + 3*39 = 122 bytes.
        /// </summary>
        public int GetSize() { return MatchAwardRankUnit.SIZE_FIXED + awardNum*39; }

        public override string ToString() {
            return FmtHelper.ToString<MatchAwardUnit>(
                string.Format("{0}: min={1}, max={2}", base.ToString(), this.rankMin, this.rankMax), 
                this.Items );
        }

        public ushort rankMin;
        public ushort rankMax;
        public byte awardNum;

        /// <summary>
        /// rankMin (2) + rankMax (2) + awardNum (1) = 5.
        /// </summary>
        private const int SIZE_FIXED = 5;

        private byte[] awardList = new byte[512];			 //List 细节 不受下列结构的影响

        /// <summary>
        /// 5 fixed bytes plus the 512-byte awardList buffer.
        /// </summary>
        public const int _SIZE = 517;
    }//MatchAwardRankUnit

    /// <summary>
    /// Parsed from a byte array passed to its constructor rather than through unpackMsgBody. Its
    /// size is therefore whatever the constructor consumed.
    /// </summary>
    [Serializable]
    public class MatchEntryData : ISelfSize
    {
        public MatchEntryData() {}
        /// <summary>
        /// Reads three sections in order, sharing this.offset: the award rank groups, then the
        /// match name as a length and its bytes, then the description in the same form. Each step
        /// starts where the previous one left off.
        /// </summary>
        public MatchEntryData( byte[] data, int dataLen) {
            this.offset = 0;
            this.AwardRList = ItemsHelper.GetItemsWithCntVar<MatchAwardRankUnit>(data, dataLen, ref this.offset);
            BasePacker.UnpackLenAndData( data, ref this.offset, ref this.nameLen, ref this.sName);
            BasePacker.UnpackLenAndData( data, ref this.offset, ref this.descLen, ref this.sDesc);
        }

        /// <summary>
        /// Returns the number of bytes the data constructor advanced through. An object built with
        /// the parameterless constructor reports 0.
        /// </summary>
        public int GetSize() { return this.offset; }

        public string MatchName { get { return Utils.Utf8BytesToUtf8String(this.sName); } }  
        // 介绍上线
        public string SimpleDesc { get { return Utils.Utf8BytesToUtf8String(this.sDesc); } }

        public List<MatchAwardRankUnit> AwardRList;             //List 匹配结果

        public override string ToString() {
            return FmtHelper.ToString<MatchAwardRankUnit>(  
                string.Format("{0}: [{1}]{2}, [{3}]{4}", base.ToString(), 
                nameLen, MatchName, descLen, SimpleDesc), 
                this.AwardRList);
        }

        private int offset;
        private byte nameLen;
        private byte[] sName;        // 比赛名称上限
        private byte descLen;
        private byte[] sDesc;	    // 介绍上线
        
    }//MatchEntryData

    /// <summary>
    /// 变长数据结构模板整合
    /// </summary>
    [Serializable]
    public class VarUnitDataContainer<T> :BasePacker where T:ISelfSize
    {
        /// <summary>
        /// The base container reports its whole 1000-byte buffer. MatchEntry overrides this to
        /// count only the bytes it actually uses.
        /// </summary>
        public virtual int GetSize() { return VarUnitDataContainer<T>._SIZE; }
        public T UnitData {
            get {
                // Built from buff at offset 0 the first time it is read, then reused. Later reads
                // therefore return the same object even if buff has since been refilled.
                if (this.mUnitData == null)
                    this.mUnitData = BasePacker.CreateObject<T> (this.buff, 0);
                return this.mUnitData;
            }
        }

        /// <summary>
        /// Protected so that a subclass's unpackMsgBody can read message bytes into it before
        /// UnitData parses them.
        /// </summary>
        protected byte[] buff = new byte[1000];
        private T mUnitData = default(T); //MatchEntryData
        public const int _SIZE = 1000;
    }

    /// <summary>
    /// 单个比赛的信息
    /// </summary>
	[Serializable]
	public class MatchEntry : VarUnitDataContainer<MatchEntryData>, ISelfSize
	{
        /// <summary>
        /// Fixed header plus the variable length sent in buffLen. For example, a buffLen of 200
        /// gives 8 + 200 = 208.
        /// </summary>
        public override int GetSize() { return MatchEntry.SIZE_FIXED + this.buffLen; }

        public override string ToString() {
            return string.Format("{0}: {1}, {2}({3}), {4}, {5}, {6}", 
                base.ToString(), this.entryID, this.eType, this.MatchType, 
                this.isOpen, this.buffLen, 
                this.UnitData);
        }

        public emMatchType MatchType { get { return (emMatchType)this.eType; } }
        public MatchEntryData EntryData { get { return this.UnitData; } }

        protected override void unpackMsgBody()
        {
            // Read in this order: 4-byte id, type byte, bool, 2-byte buffLen, then the 1000-byte
            // buff. Only the first buffLen bytes of buff count toward GetSize.
            this.unpackField(out this.entryID);
            this.unpackField(out this.eType);
            this.unpackField(out this.isOpen);
            this.unpackField(out this.buffLen);
            unpackField(this.buff);
        }

        public uint entryID;        // 比赛ID
        public byte eType;        // 比赛类型
        public bool isOpen;                 // 可选状态 true:当前可选
        public ushort buffLen;

        /// <summary>
        /// entryID (4) + eType (1) + isOpen (1) + buffLen (2) = 8.
        /// </summary>
        private const int SIZE_FIXED = 8;

        /// <summary>
        /// 8 header bytes plus the 1000-byte buffer inherited from the container.
        /// </summary>
        public const int _SIZE = 1008;
	}//MatchEntry
    #endregion

    #region 比赛详情
    /// <summary>
    /// 比赛详情请求 游戏内使用
    /// </summary>
    [Serializable]
	public class MatchSvr_MatchDetailReq : BasePacker
	{
        public MatchSvr_MatchDetailReq( uint userId, uint entryId )
        {
            this.dwUserID = userId;
            this.entryID = entryId;
        }

        /// <summary>
        /// Two 4-byte ids, user first and match second: 8 bytes, the value of _SIZE.
        /// </summary>
        protected override void packMsgBody() {
            this.packField(this.dwUserID);
            this.packField(this.entryID);    
        }

        public uint dwUserID;		//玩家id
        public uint entryID;		//比赛id

        public const int _SIZE = 8;
	}//MatchSvr_MatchDetailReq

    [Serializable]
    public class MatchSvr_MatchDetailRespData
    {
        public MatchSvr_MatchDetailRespData( byte[] data, int dataLen )
        {
            // One offset threads through all three list reads, so the start times must come first,
            // then the sign-up units, then the award rank groups.
            int offset = 0;

            this.StartTimeList = ItemsHelper.GetItemsWithCntVar<MatchTime>(data, dataLen, ref offset );
            this.SignUpList = ItemsHelper.GetItemsWithCntVar<MatchSignUpUnit>(data, dataLen, ref offset );
            this.AwardRList = ItemsHelper.GetItemsWithCntVar<MatchAwardRankUnit>(data, dataLen, ref offset );
        }

        public override string ToString() {
            return string.Format("{0}: {1}, {2}, {3}, [x]x"
                , base.ToString() + Environment.NewLine
                , FmtHelper.ToString("StartTime", this.StartTimeList)
                , FmtHelper.ToString("SignUp", this.SignUpList)
                , FmtHelper.ToString("AwardR", this.AwardRList)
            );
        }

        public List<MatchTime> StartTimeList;                 //List 开场时间单元
        public List<MatchSignUpUnit> SignUpList;              //List 报名单元信息
        public List<MatchAwardRankUnit> AwardRList;           //List 奖励单元信息
    }//MatchSvr_MatchDetailRespData

    [Serializable]
    public class MatchSvr_MatchDetailResp : BasePacker
    {
        protected override void unpackMsgBody() {
            // The 64-byte name is read before buffLen, and buffLen before buff. Total:
            // 4+4+1+2+2+64+2+936 = 1015, the value of _SIZE.
            this.unpackField(out this.dwUserID);
            this.unpackField(out this.entryID);
            this.unpackField(out this.isSelfSign);
            this.unpackField(out this.signUpNum);
            this.unpackField(out this.startNum);
            unpackField(this.entryName);
            this.unpackField(out this.buffLen);
            unpackField(this.buff);
        }

        public MatchSvr_MatchDetailRespData MatchDetailRespData {
            get{
                if (this.mMatchDetailRespData == null)
                    this.mMatchDetailRespData = new MatchSvr_MatchDetailRespData(this.buff, this.buffLen);
                return this.mMatchDetailRespData;
            }
        }

        public string EntryName {
            get { return Utils.Utf8BytesToUtf8String(entryName); }
        }

        public override string ToString() {
            return string.Format("{0}: userId={1}, entryId={2}, isSelfSign={3}, num={4}/{5}, EntryName={6}, buffLen={7}, buff=>{8}",
                base.ToString(), this.dwUserID, this.entryID, this.isSelfSign, this.signUpNum, this.startNum, 
                this.EntryName, this.buffLen, Environment.NewLine + this.MatchDetailRespData );
        }

        public uint dwUserID;		        //玩家ID
        public uint entryID;		        //比赛ID
        public byte isSelfSign;             //是否已经报名 0:false 1:true
        public ushort signUpNum;            //已报名人数
        public ushort startNum;             //满足开赛人数
        public ushort buffLen;              //变长数据长度

        private byte[] entryName = new byte[64];      // 比赛名称
        private byte[] buff = new byte[936];

        private MatchSvr_MatchDetailRespData mMatchDetailRespData;

        public const int _SIZE = 1015;
    }//MatchSvr_MatchDetailResp

    /// <summary>
    /// 比赛的规则详情
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchDetailRuleResp : BasePacker
    {
        protected override void unpackMsgBody() {
            // Two 4-byte ids, a 2-byte length, then the 1000-byte rule buffer: 4+4+2+1000 = 1010,
            // the value of _SIZE.
            this.unpackField(out this.dwUserID);
            this.unpackField(out this.entryID);
            this.unpackField( out this.m_ruleLen );
            unpackField(this.m_rule);
        }

        /// <summary>
        /// Decodes the whole m_rule buffer. m_ruleLen is not consulted here and appears only in
        /// ToString.
        /// </summary>
        public string RuleDetail { get { return Utils.Utf8BytesToUtf8String(this.m_rule); } }

        public override string ToString() {
            return string.Format("{0}: userId={1}, entryId={2}, rule=[{3}]\"{4}\"",
                base.ToString(), this.dwUserID, this.entryID, this.m_ruleLen, this.RuleDetail);
        }

        public uint dwUserID;		//玩家ID
        public uint entryID;

        private ushort m_ruleLen;
        private byte[] m_rule = new byte[1000];		//结构细节不受下列影响

        public const int _SIZE = 1010;
	}
    #endregion

    #region 指定比赛一般请求 包括 匹配,报名,查询
    /// <summary>
    /// 指定比赛一般请求 包括 匹配,报名,查询
    /// </summary>
    [Serializable]
	public class MatchSvr_MatchActReq : BasePacker
	{
        public MatchSvr_MatchActReq( uint userId, uint entryId, eMatchRequest reqType, bool isNextMatch ) {
            this.dwUserID = userId;
            this.entryID = entryId;
            // The enum is narrowed to a single byte for the wire.
            this.reqType = (byte)reqType;
            this.isNextMatch = isNextMatch;
        }

        public eMatchRequest RequestType {
            get { return (eMatchRequest)this.reqType; }
        }

        protected override void packMsgBody() {
            // Packed in this order: user id, match id, request byte, bool. That gives 4+4+1+1 = 10
            // bytes, counting the bool as one byte.
            this.packField(this.dwUserID);
            this.packField(this.entryID);
            this.packField(this.reqType);
            this.packField(this.isNextMatch);
        }

        public override string ToString() {
            return string.Format("{0}: userId={1}, entryId={2}, reqType={3}({4}), isNextMatch={5}", 
                base.ToString(), this.dwUserID, this.entryID, this.reqType, this.RequestType, this.isNextMatch);
        }

        public uint dwUserID;
        public uint entryID;
        public byte reqType;	            //匹配请求细节见 eMatchRequest
        public bool isNextMatch;

        public const int _SIZE = 10;
	}//MatchSvr_MatchActReq


    [Serializable]
    public class MatchSvr_MatchActResp : BasePacker
    {
        /// <summary>
        /// The negative codes arrive in the unsigned result byte and are recovered by the sbyte
        /// cast in Result.
        /// </summary>
        public enum eResult
        {
            ME_ServerBusy = -2,		//服务忙(大并发处理)
            ME_UnkonwError = -1,	//未知错误

            ME_Success = 0,	//成功

            ME_NotFind = 1,	//比赛未找到
            ME_SignUp_Already = 2,	//已经报名了比赛
            ME_SignUp_Close = 3,	//报名比赛未开启

            ME_Cancel_NotFind = 4,	//取消报名未找到
            ME_Matching = 5,	    //正在匹配中
        }

        protected override void unpackMsgBody() {
            // The request type byte is read first here, although MatchActReq packs it third.
            // Total: 1+4+4+1+64 = 74 bytes.
            this.unpackField(out this.reqType);
            this.unpackField(out this.dwUserID);
            this.unpackField(out this.entryID);
            this.unpackField(out this.result);
            unpackField(this.strfail);
        }

        public eMatchRequest RequestType {
            get { return (eMatchRequest)this.reqType;}
        }
        /// <summary>
        /// Only a raw result of 0 counts as success.
        /// </summary>
        public bool Success { get { return this.result==0;} }
        /// <summary>
        /// The byte is reinterpreted as signed before the enum cast. For example, 0xFE becomes -2
        /// (ME_ServerBusy) and 0xFF becomes -1 (ME_UnkonwError).
        /// </summary>
        public eResult Result { get { return (eResult)(sbyte)this.result;} }
        public string FailInfo { get { return Utils.Utf8BytesToUtf8String(this.strfail);} }
        /// <summary>
        /// On success the strfail buffer carries a flag instead of a message. The fee counts as
        /// returned only when its first byte is the character '1'. Any failed result gives false.
        /// </summary>
        public bool FeeReturned { get{return this.Success? this.strfail[0]=='1' : false; } }

        public override string ToString() {
            return string.Format("{0}: reqType={1}({2}), userId={3}, entryId={4}, result={5}({6}), Info={7}", 
                base.ToString(), this.reqType, this.RequestType, 
                this.dwUserID, this.entryID, this.result, this.Result, this.FailInfo);
        }

        public uint dwUserID;		//玩家ID
        public uint entryID;
        public byte result;	    //eResult 0:成功，1:比赛未找到，2:已经报名了比赛，3、报名比赛未开启，4，取消报名未找到
        private byte[] strfail = new byte[64];


        public byte reqType;	    //eMatchRequest	请求类型 0：匹配，1报名，2查询
        
        public const int _SIZE = 74;
	}//MatchSvr_MatchActResp


    /// <summary>
    /// ui更新信息推送
    /// </summary>
    [Serializable]
    internal class MatchPushUIMsgData
    {
        /// <summary>
        /// Layout: one length byte, that many name bytes, one award count byte, then the awards.
        /// For example, a buffer starting 3, x, y, z, 2 gives a 3-byte strParam, an awardNum of 2,
        /// and award parsing from offset 5.
        /// </summary>
        public MatchPushUIMsgData( byte[] data, int dataLen ) {
            int offset = 0;
            this.strLen = data[offset++];
            this.strParam = new byte[this.strLen];
            Utils.ArrayCopy(data, offset, strParam, 0, this.strLen);
            offset += this.strLen;

            this.awardNum = data[ offset++ ];
            // Unlike the other GetItemsWithCntVar calls in this file, this one is handed the count
            // that was just read from the buffer.
            this.AwardList = ItemsHelper.GetItemsWithCntVar<MatchAwardUnit>(
                this.awardNum, data, dataLen, ref offset);
        }

        public string StrParam { get { return Utils.Utf8BytesToUtf8String(this.strParam); } }
        
        // 1
        private byte strLen;
        private byte[] strParam;

        // 1
        private byte awardNum;
        public List<MatchAwardUnit> AwardList; // List 奖励单元列表
    }//MatchPushUIMsgData 

    /// <summary>
    /// 比赛相关UI提示弹出信息
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchPushUIMsg : BasePacker
    {
        protected override void unpackMsgBody() {
            // Read in this order: two 4-byte ids, a hint byte, five 4-byte params, the 64-byte
            // name, then the 512-byte buff. Total: 4+4+1+20+64+512 = 605.
            this.unpackField  ( out this.dwUserID );
            this.unpackField  ( out this.dwEntryID );
            this.unpackField  ( out this.hintType );
            this.unpackField  ( out this.param1 );
            this.unpackField  ( out this.param2 );
            this.unpackField  ( out this.param3 );
            this.unpackField  ( out this.param4 );
            this.unpackField  ( out this.param5 );
            unpackField (this.entryName);
            unpackField (this.buff);
        }

        public eUiHintPush HintType { get { return (eUiHintPush)this.hintType; } }
        public string EntryName { get { return Utils.Utf8BytesToUtf8String(this.entryName); } }
        /// <summary>
        /// StrParam and AwardList both go through MsgData, so the first read of either one parses
        /// buff.
        /// </summary>
        public string StrParam { get { return this.MsgData.StrParam; } }
        public List<MatchAwardUnit> AwardList { get { return this.MsgData.AwardList; } }

        private MatchPushUIMsgData MsgData {
            get{
                if ( this.mMsgData == null )
                    this.mMsgData = new MatchPushUIMsgData( this.buff, 512 );
                return this.mMsgData;
            }
        }

        public override string ToString() {
            return FmtHelper.ToString(string.Format("{0}: userId={1}, entryId={2}, {3}, p1={4}, p2={5}, p3={6}, p4={7}, p5={8}, {9}, {10}", 
                base.ToString(), this.dwUserID, this.dwEntryID, this.HintType, this.param1, this.param2, this.param3,
                this.param4, this.param5, this.EntryName, this.StrParam), this.AwardList );
        }
        
        public uint dwUserID;
        public uint dwEntryID;
        // 对应 eUiHintPush
        public byte hintType;
        public int param1;                  // 如果时赛事森林的更新类型,该字段为剩余可用次令
        public int param2;                  // 备用
        public int param3;		            // 备用 
        public int param4;                  // 备用
        public int param5;                  // 备用

        private byte[] entryName = new byte[64];	//比赛名称
        private byte[] buff = new byte[512];
        private MatchPushUIMsgData mMsgData;

        public const int _SIZE = 605;

    }//MatchSvr_MatchPushUIMsg

    /// <summary>
    /// 推动前端UI强制刷新
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchPushUI_Update : BasePacker
    {
        protected override void unpackMsgBody() {
            // 4-byte user id, hint byte, then two 4-byte params: 4+1+4+4 = 13 bytes.
            this.unpackField  (out this.dwUserID);
            this.unpackField  (out this.hintType);
            this.unpackField  (out this.param1);
            this.unpackField  (out this.param2);
        }

        public eUiHintUpdate UiHintUpdate { get { return (eUiHintUpdate)this.hintType; } }

        public override string ToString() {
            return string.Format("{0}: {1}, {2}({3}), {4}, {5}", 
                base.ToString(), this.dwUserID, this.hintType, this.UiHintUpdate, param1, param2);
        }

        public uint dwUserID;
        // 对应 eUiHintUpdate
        public byte hintType;
        public int param1;                  // 如果时森林的更新类型,该字段为剩余可用次令
        public int param2;                  // 备用

        public const int _SIZE = 13;
    }//MatchSvr_MatchPushUI_Update

    #endregion

    #region 比赛排行请求响应
    /// <summary>
    /// 排行榜请求
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchRank_Req : BasePacker
    {
        public MatchSvr_MatchRank_Req( uint userId, uint entryId, byte rankType, ushort reqNum){
            this.dwUserID = userId;
            this.dwEntryID = entryId;
            this.rankType = rankType;
            this.reqNum = reqNum;
        }

        public override string ToString() {
            return string.Format("{0}: userId={1}, entryId={2}, rankType={3}, reqNum={4}",
                base.ToString(), this.dwUserID, this.dwEntryID, this.rankType, reqNum);
        }
		
		protected override void packMsgBody() {
			// Packed in this order: two 4-byte ids, the rank type byte, then the 2-byte requested
			// count. That gives 4+4+1+2 = 11.
			this.packField(this.dwUserID);
			this.packField(this.dwEntryID);
			this.packField(this.rankType);
			this.packField(this.reqNum);
		}

        public uint dwUserID;   //玩家id
        public uint dwEntryID;		//比赛id
        public byte rankType;             //请求类型 见 eRankListType
        public ushort reqNum;	    //请求个数 不能超出上限

        public const int _SIZE = 11;
    }//MatchSvr_MatchRank_Req

    /// <summary>
    /// 单个排行榜玩家信息
    /// </summary>
	[Serializable]
	public class MatchRank_Unit : BasePacker ,ISelfSize
	{
	    protected override void unpackMsgBody()
        {
            // 4-byte id, 2-byte rank, 4-byte points, 1-byte index, then the 49-byte nickname. That
            // gives 4+2+4+1+49 = 60, the value of _SIZE.
            this.unpackField(out this.dwUserID); 
            this.unpackField(out this.wRank);
            this.unpackField(out this.matchPoint);
            this.unpackField(out this.outIndex);
            unpackField(this.nickName);
        }

        public string NickName { get { return Utils.Utf8BytesToUtf8String(this.nickName);} }
        public int GetSize() { return _SIZE;}

        public override string ToString() {
            return string.Format("{0}: userId={1}, wRank={2}, matchPoint={3}, outIndex={4}, nickName={5}",
                base.ToString(), this.dwUserID, this.wRank, this.matchPoint, this.outIndex, this.NickName);
        }

        public uint dwUserID;		// 玩家id
        public ushort wRank;		// 用户排名
        public int matchPoint;	    // 积分或比赛分
        public byte outIndex;		// 外围表示，目前针对森林

        private byte[] nickName = new byte[49];		//用户昵称(大厅对外信息)

        public const int _SIZE = 60;
    }//MatchRank_Unit：

    /// <summary>
    /// 排行榜响应
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchRank_Resp : HeadBodyTail<MatchRank_Unit>
    {
        protected override void unpackMsgBody() {
            // Here the flag precedes rankType and the 64-byte name, and the count bNum is read
            // only after the name. Entries then fill buff.
            this.unpackField(out this.dwUserID );
            this.unpackField(out this.dwEntryID );
            this.unpackField(out this.flag );
            this.unpackField(out this.rankType );
            unpackField(this.entryName);
            this.unpackField(out this.bNum );
            unpackField(this.buff);
        }

        public eRankListType RankListType { get { return (eRankListType)this.rankType; } }
        public string EntryName { get { return Utils.Utf8BytesToUtf8String(this.entryName); } }

        public override string ToString() { 
            return string.Format("{0}: userId={1}, entryID={2}, rankType={3}({4}), EntryName={5}",
                base.ToString(), this.dwUserID, this.dwEntryID, this.rankType, this.RankListType, this.EntryName );
        }

        public uint dwUserID;		    //玩家id
        public uint dwEntryID;
        public byte rankType;		    // 请求类型 见 eRankListType

        public byte[] entryName = new byte[64];	//比赛名称

        public const int _SIZE = 1024;
    }//MatchSvr_MatchRank_Resp
    #endregion





    #region 避免对特定比赛Global MAS数据过度依赖的临时替代消息
    /// <summary>
    /// match发送端globalinfo更新后发一个包通知matchproxy,appid为发送端的appid是否是为了多独立事件游戏奠定基础？
    /// </summary>
    [Serializable]
    public class MatchSvr_ReqClientLogin_GS : BasePacker
    {
        protected override void unpackMsgBody() {
            // wPort is declared uint, so it takes 4 bytes. Total: 4+4+2+4+4 = 18. ToString renders
            // dwIP through Utils.IpString.
            this.unpackField(out this.dwUserID);
            this.unpackField(out this.dwEntryID);
            this.unpackField(out this.wServerid);
            this.unpackField(out this.dwIP);
            this.unpackField(out this.wPort);
        }

        public override string ToString() {
            return string.Format("{0}: userId={1}, entryId={2}, svrId={3}, svr={4}:{5}",
                base.ToString(), this.dwUserID, this.dwEntryID, this.wServerid, Utils.IpString(this.dwIP), this.wPort);
        } 
        /// <summary>
        /// 玩家ID
        /// </summary>
        public uint dwUserID;
        public uint dwEntryID;
        public ushort wServerid;
        public uint dwIP;
        public uint wPort;

        public const int _SIZE = 18;

    }//MatchSvr_ReqClientLogin_GS
    #endregion

    /// <summary>
    /// 领取A5临时世界点流程优化
    /// </summary>
    [Serializable]
    public class MatchSvr_AwardRoom_Req : BasePacker
    {
        public MatchSvr_AwardRoom_Req( uint userId, int gameId ) {
            this.dwUserID = userId;
            this.gameID = gameId;
        }

        public override string ToString() {
            return string.Format("{0}: userId={1}, gameId={2}", base.ToString(), this.dwUserID, this.gameID);
        }
		
        protected override void packMsgBody() {
            // Packed in this order: the 4-byte user id, then the 4-byte game id.
            this.packField(this.dwUserID);
            this.packField(this.gameID);
        }

        public uint dwUserID;
        public int gameID;

        public const int _SIZE = 4;
    }//MatchSvr_AwardRoom_Req


    /// <summary>
    /// - 2015年2月任务处理，似乎更好的管理方式是让游戏服务器去做路由，因为任务类型任然是通过
    /// 教学的方式了解到的，与世界点有相同的特点
    /// - 简单优化命名方式
    /// </summary>
    [Serializable]
    public class MatchSvr_AwardRoom_Req2 : BasePacker
    {
        public MatchSvr_AwardRoom_Req2( uint userId, int gameId, int reserved ) {
            this.dwUserID = userId;
            this.gameID = gameId;
            this.iReserved1 = reserved;
        }

        public override string ToString() {
            return string.Format("{0}: userId={1}, gameId={2}, reserved={3}", base.ToString(), 
                this.dwUserID, this.gameID, this.iReserved1 );
        }

        protected override void packMsgBody() {
            // Same as MatchSvr_AwardRoom_Req with an extra reserved int: 4+4+4 = 12 bytes.
            this.packField(this.dwUserID);
            this.packField(this.gameID);
            this.packField(this.iReserved1);
        }

        public uint dwUserID;
        public int gameID;
        public int iReserved1;

        public const int _SIZE = 12;
    }//MatchSvr_AwardRoom_Req2
}
