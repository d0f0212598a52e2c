/*
 * Shared compile-time limits and codes: packet and socket buffer sizes, string field lengths, user
 * status bit flags, room-entry failure codes and bank result codes. Every member is const, so its
 * value is copied at compile time into each assembly that uses it. A change takes effect only
 * after those assemblies are rebuilt. The status flags are distinct single bits that can share one
 * byte, while the failure and bank codes are distinct plain values.
 */
using System;

namespace Eldeto.Common
{
    public class base_def
    {

        public const int    MAX_PKG_SIZE =1024;
        /// <summary>
        /// Ten times MAX_PKG_SIZE, that is 10240 bytes.
        /// </summary>
        public const int    SOCKET_BUFFER = 1024 * 10;          //< 设置单刻度缓冲区大小
        public const uint   CONNECTION_TIMEOUT = 30    ;                 //< 连接超时30秒

        /// <summary>
        /// Declared as byte, unlike the int and uint values beside it.
        /// </summary>
        public const byte   HALL_ID           = 3    ;      //房间ID // 跟WPServe/include/data_type.h类型定义有关
        public const uint   HALL_VER         = 1206070;           //大厅版本号
        public const int    SORT_ID            = 338  ;      //发网的ID

        //长度相关
        // 用户名，用户密码，银行密码，聊天信息
        public const int    USERINFO_ID_LEN     = 33        ;       
        /// <summary>
        /// Larger than USERINFO_ID_LEN (49 against 33); the matching _UTF8 form exists for the
        /// password length as well.
        /// </summary>
        public const int    USERINFO_ID_LEN_UTF8 = 49 ;	
        public const int    USERINFO_PSW_LEN    = 33        ;
        public const int    USERINFO_PSW_LEN_UTF8 = 49 ;	
        public const int    LOGIN_ERROR_INFO_LEN = 128 ;	
        public const int    SERIAL_NUMBER_LEN   = 16          ;
        public const int    COMBO_NAME_LEN      = 17          ;
        public const int    COMBO_DUTY_LEN      = 17          ;
        public const int    CS_NAME_LEN         = 64          ;//MAX_CHARSET_NAME	

	    /// <summary>
	    /// Holds the same 20 as CONST_BANK_PSW_LEN below, but as a byte rather than an int.
	    /// </summary>
	    public const byte   BANK_PSW_LEN        = 20          ;

        /// <summary>
        /// Same value as USERINFO_ID_LEN and USERINFO_PSW_LEN (33) under other names; they are
        /// separate constants, so changing one leaves the others as they are.
        /// </summary>
        public const int    CONST_USERINFO_ID_LEN = 33        ;
        public const int    CONST_USERINFO_PSW_LEN = 33        ;
        public const int    CONST_BANK_PSW_LEN = 20           ;
        public const int    CHAT_DATA_LEN	            = 256  ;      //聊天信息长度
        public const int    CONST_LISTBUF_LEN		    = 1024 ;	 //协议队列长

        /// 游戏道具使用
        public const int    ITEM_EFFECT_NUM_MAX		    = 3 ; //道具效果最大数量
        //能够同时给一个玩家使用的最多同种道具个数

	    public const int    ITEM_NAME_LEN = 49                ; // 道具名称
	    public const int    ITEM_DESCRIPTION_LEN = 128         ; // 道具描述类型

	    public const int    MOBILE_NUMBER_LEN = 16             ; // 手机号

	    public const int    BIND_CODE_LEN = 16                 ; // 手机绑定短信验证码

	    /// <summary>
	    /// One more than the 64 bytes that CSecurity.GetMachineNum's comment asks for its buffer.
	    /// </summary>
	    public const int    _MACHINE_LEN                     =65;
	    public const int    _SERVER_NAME_LEN                 =32;
	    public const int    _DB_NAME_LEN                     =16;
	    public const int    _DB_ID_LEN                       =16;
	    public const int    _DB_PSW_LEN                      =32;
	    public const int    _GAME_CLASS_LEN                  =16;
	    public const int    _GAME_TYPE_LEN                   =14;
	    public const int    _MONEY_NAME_LEN                  = 7;
	    public const int    _MONEY_UNIT_LEN                  = 7;
	    public const int    _SCORE_NAME_LEN                  = 5;
	    public const int    _SCORE_UNIT_LEN                  = 3;
	    public const int    _STR_LEN                         = 127;
	    public const int    _MONEY_NAME_LEN_2                = 11;
	    public const int    _STR_LEN21                       = 202;

        //你玩有定义的房间状态
	    public const byte   USERDATA_IAMREADY               =128;	// 用户已经准备
	    public const byte   USERDATA_WATCHER                = 64	;// 旁观者模式
	    public const byte   USERDATA_PLAYING                = 32;	// 正在房间中....
	    public const byte   USERDATA_STOPEQUIP              = 16;	// 禁用装备
	    public const byte   USERDATA_ALLOWWATCH             =  8;   // 是否允许旁观
	    /// <summary>
	    /// A separate bit from USERDATA_STOPEQUIP (4 against 16), so testing one does not detect
	    /// the other.
	    /// </summary>
	    public const byte   USERDATA_STOPEQUIP_3            =  4;   // 三洞房不能使用道具
	    public const byte   USERDATA_CUTTING                =  2; // 正在通讯.....
	    public const byte   USERDATA_NOTALLOWINVITE         =  1;	// 不允许邀请入座 

        public const int    STATION_AnHuiYiDong             = 424; // 安微移动特殊处理
	    public const int   STATION_AnHuiDianXin             = 426; // 安微电信特殊处理

        //String User Error Messages 
	    public const byte   GS_HALL_COMEINROOM_FAIL_ALREADYUSER = 1;	// nSameUser1入房失败，用户已经在别的房间游戏
	    public const byte   GS_HALL_COMEINROOM_FAIL_NALLOW_SCORE_L  = 2;	//nSameUser2进入房间失败 房间允许积分。太低
	    public const byte   GS_HALL_COMEINROOM_FAIL_NALLOW_SCORE_H  = 3;	//nSameUser3进入房间失败 房间允许积分。太高
	    public const byte   GS_HALL_COMEINROOM_FAIL_NALLOW_RUNAWAY_H    =4; //nSameUser4进入房间失败 房间允许逃跑率太高
	    public const byte   GS_HALL_COMEINROOM_FAIL_NALLOW_CUT_H     =   5;	//nSameUser5进入房间失败 房间允许掉线率太高
	    public const byte   GS_HALL_COMEINROOM_FAIL_NALLOW_NETSPEED_H   =6;//nSameUser6进入房间失败 房间允许网速率太高
	    public const byte   GS_HALL_COMEINROOM_FAIL_NALLOW_IP_H = 7;	//nSameUser7进入房间失败 房间允许IP太多 
	    public const byte   GS_HALL_COMEINROOM_FAIL_USER_SCORE_L    = 8;	//nSameUser8进入房间失败 进入玩家积分太低 
	    public const byte   GS_HALL_COMEINROOM_FAIL_USER_SCORE_H    = 9	 ;//nSameUser9进入房间失败 进入玩家积分太高  
	    public const byte   GS_HALL_COMEINROOM_FAIL_USER_RUNAWAY_H  = 10;	//nSameUser10进入房间失败 进入玩家逃跑率太高
	    public const byte   GS_HALL_COMEINROOM_FAIL_USER_CUT_H  = 11	;//nSameUser11进入房间失败 进入玩家掉线率太高
	    public const byte   GS_HALL_COMEINROOM_FAIL_USER_NETSPEED_H = 12;	//nSameUser6进入房间失败 进入玩家网速率太高
	    public const byte   GS_HALL_COMEINROOM_FAIL_USER_IP_H   = 13;	//nSameUser13进入房间失败IP不允许  
	    public const byte   GS_HALL_COMEINROOM_FAIL_PSW_FAIL    = 14;	// 进入房间失败 房间密码不对
	    public const byte   GS_HALL_COMEINROOM_FAIL_YOURSCORE_L = 15;	// 进入房间失败 你进入该房间积分不够

	    /// <summary>
	    /// Codes 16 to 23 continue the same numbering as 1 to 15, so all of them share one value
	    /// space and must stay distinct.
	    /// </summary>
	    public const byte   GS_HALL_COMEINROOM_FAIL_NOPLAYING  = 16;	//nSameUser14 房间旁观终止游戏
	    public const byte   GS_HALL_COMEINROOM_FAIL_LOWPOINT           = 17;	// 房间低分终止游戏
	    public const byte   GS_HALL_COMEINROOM_FAIL_GAMEBEGIN          = 18;    // 游戏已经开始....
	    public const byte   GS_HALL_COMEINROOM_FAIL_NOUSER             = 19;	// 通知匹配中角色下线
	    public const byte   GS_HALL_COMEINROOM_FAIL_WATCHERSFULL	 = 20;    // 观看者数目已满
	    public const byte   GS_HALL_COMEINROOM_FAIL_QUENEING           = 21;	// 你在匹配中，不允许进入该房间
	    public const byte   GS_HALL_COMEINROOM_FAIL_MUST_QUENE         = 22;	// 匹配条件(积分或者掉线率)太高了，只有匹配进
	    public const byte   GS_HALL_COMEINROOM_FAIL_FULL           = 23;        // 房间人数已满
	    public const byte   GS_HALL_COMEINROOM_FAIL_FAIL               = 255;

	    /// <summary>
	    /// Bank results mix successes (1, 5, 10) with failures in one sequence, so success can't be
	    /// tested by a range; each value is a separate case.
	    /// </summary>
	    public const byte   PROP_BANK_DRAWMONEY_SUCCESS                          = 1;	// 取款成功
	    public const byte   PROP_BANK_DRAWMONEY_FAIL_MONEY_L                     = 2;    // 取款失败 金额不足
	    public const byte   PROP_BANK_DRAWMONEY_FAIL_TESTROOM                    = 3;    // 取款失败 体验室不允许取款
	    public const byte   PROP_BANK_DRAWMONEY_FAIL_PASSWORD                     = 4;    // 取款失败 体验室不允许取款
	    public const byte   PROP_BANK_SAVEMONEY_SUCCESS                          = 5;    // 存款成功
	    public const byte   PROP_BANK_SAVEMONEY_FAIL_MONEY_L                     = 6;    // 存款失败 金额不足
	    public const byte   PROP_BANK_SAVEMONEY_FAIL_TESTROOM                    = 7;    // 存款失败 体验室不允许存款
	    public const byte   PROP_BANK_SAVEMONEY_FAIL_PLAYING                     = 8;    // 存款失败 游戏中不可以存款
	    public const byte   PROP_BANK_FAIL_FIRSTUSE_PSW_NULL                     = 9; // 首次使用密码不可为空
	    public const byte   PROP_BANK_CHGPSW_SUCCESS                             = 10;// 修改成功
	    public const byte   PROP_BANK_CHGPSW_FAIL_TESTROOM                       = 11;   // 修改密码失败体验室不允许修改
	    public const byte   PROP_BANK_CHGPSW_FAIL_OLD                            = 12; // 修改密码失败 旧密码错误
	    public const byte   PROP_BANK_CHGPSW_FAIL_NEW_MIN_SIX                    = 13;// 修改密码失败新密码最小六位
	    public const byte   PROP_BANK_CHGPSW_FAIL_NETBUSY                        = 14;// 修改密码失败网络繁忙
	    public const byte   PROP_BANK_DRAWMONEY_FAIL_PLAYING                     = 15;// 取款失败，user 正在游戏
	    public const byte   PROP_BANK_DRAWMONEY_FAIL_LOCKED                      = 16;// user 已经被锁定，必须联系上级技术

	    //邮件和任务相关的
	    public const int  TASK_TITLE_LEN		    =  24 ;	// 任务名称长度
	    public const int  TASK_INFO_LEN				= 48 ; // 任务完成情况描述长度
	    public const int  TASK_REWARD_INFO_LEN		= 128; // 任务描述长度
	    public const int  TASK_PRISE_DESC             =48  ;// 奖品描述长度
	    /// <summary>
	    /// A count of entries, like ITEM_EFFECT_NUM_MAX, not a byte length.
	    /// </summary>
	    public const int  MAX_PRISE_NUM               =3   ;// 某任务奖品最大数量
        //邮件和任务相关的

        public const int  WPS_MOBILE_NUMBER_LEN		=16;	// 手机号
	    public const int  WPS_BIND_CODE_LEN		    =16;	// 手机绑定短信验证码
        //长度相关

        //追分缓存服相关
	    public const int  CONST_AREA_ID_LEN			=33 ;	// 区域号
	    public const int  CONST_3RDPARTY_LEN		    =256 ;	// 打包方等附加信息
	    public const int  CONST_HALL_PROPERTY_LEN	    =1000 ; // 重要配置信息
	    //追分缓存服相关

        //其他规定
	    public const int  CONST_BUFF_LEN32			=32  ;// 缓存区长度规定
	    public const int  CONST_BUFF_LEN64			=64  ;// 缓存区长度规定
	    public const int  CONST_BUFF_LEN128			=128 ;// 缓存区长度规定
	    public const int  CONST_BUFF_LEN256			=256 ;// 缓存区长度规定
	    public const int  CONST_BUFF_LEN512			=512 ;// 缓存区长度规定
	    public const int  CONST_BUFF_LEN896=896;
        //其他规定

    };
}
