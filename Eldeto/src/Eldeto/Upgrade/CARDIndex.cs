/*
 * Message bodies for the Upgrade card game. Each class derives from BasePacker: packMsgBody writes
 * its fields with packField, and unpackMsgBody reads them back with unpackField in the same order.
 * That call order, not the declaration order, sets the layout on the wire. Larger messages nest
 * smaller packers: CARDIndex sits inside CALLChief, CALLChief inside the call-chief messages,
 * BITCards inside the play messages and ROOM_ScoreMoney inside the game-end and run-away messages.
 * Card arrays and nested objects are created in initialisers or constructors, so they start with
 * an object in every slot, and Card fits suit and point into one byte.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Upgrade {
#region 牌相关定义

    /// <summary>
    /// Carries a card as two ints, point before colour on the wire; the enum properties only cast
    /// to and from those ints, and _SIZE 8 matches two four-byte ints.
    /// </summary>
    public class CARDIndex : BasePacker {
        public const int _SIZE = 8;
        public emCOLORType ColorIdx { get { return (emCOLORType)_colorIdx; } set { _colorIdx = (int)value; } }
        public emCARDPoint PointIdx { get { return (emCARDPoint)_pointIdx; } set { _pointIdx = (int)value; } }
        public int _pointIdx;   // 点数索引
        public int _colorIdx;    // 花色索引

        protected override void packMsgBody() {
            packField(_pointIdx);
            packField(_colorIdx);
        }
        protected override void unpackMsgBody() {
            unpackField(ref _pointIdx);
            unpackField(ref _colorIdx);
        }
    }

    /// <summary>
    /// Call information: the nested card is written first, then the chief type, then the one-byte
    /// flag, which is not the declaration order; unpackMsgBody reads them in that same order.
    /// </summary>
    public class CALLChief : BasePacker {
        public const int _SIZE = 13;
        public emCHIEFType ChiefType { get { return m_cfType; } set { m_cfType = value; } }
        public emCHIEFType m_cfType;      // 首牌类型
        /// <summary>
        /// Starts as its own CARDIndex, so a new instance can be packed without assigning a card
        /// first.
        /// </summary>
        public CARDIndex m_Card = new CARDIndex();      // 首牌(多数情况下是用户亮的牌，但也可是底牌，由首牌类型来确定)
        public byte m_bIsSaute;  // 断线标志

        protected override void packMsgBody() {
            packField(m_Card);
            packField(m_cfType);
            packField(m_bIsSaute);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_Card);
            unpackField(ref m_cfType);
            unpackField(ref m_bIsSaute);
        }
    };

    /// <summary>
    /// Rule settings, packed and unpacked in declaration order; CUpGrade_MY_SetRule nests one and
    /// GameModule.SendGameRule fills it.
    /// </summary>
    public class GAMERule : BasePacker {
        public const int _SIZE = 12;
        public emRULEStatus RuleStatus { get { return m_Status; } set { m_Status = value; } }
        public emRULEStatus m_Status;       // 规则状态
        public byte m_byroomMaster;         // 是否是房主
        public int m_iBaseScore;            // 底台分数
        public byte m_byMatchState;         // 是否比赛模式
        public byte m_iBaseTime;
        public byte m_EndPoint;             // 结束分数
        protected override void packMsgBody() {
            packField(m_Status);
            packField(m_byroomMaster);
            packField(m_iBaseScore);
            packField(m_byMatchState);
            packField(m_iBaseTime);
            packField(m_EndPoint);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_Status);
            unpackField(ref m_byroomMaster);
            unpackField(ref m_iBaseScore);
            unpackField(ref m_byMatchState);
            unpackField(ref m_iBaseTime);
            unpackField(ref m_EndPoint);
        }
    };

    /// <summary>
    /// One card in a single byte: the low four bits hold Type and the high four bits hold Point, so
    /// the byte 0x35 reads as Type 5, Point 3, and each field ranges from 0 to 15.
    /// </summary>
    public class Card : BasePacker {
        public const int _SIZE = 1;
        private byte _Type_Point;
        public Card() {
        }
        public Card(byte value) {
            _Type_Point = value;
        }
        /// <summary>
        /// Copies the raw byte; the table-card setter of the fill-up message uses this to take its
        /// own copies, and other must not be null.
        /// </summary>
        public Card(Card other) {
            _Type_Point = other._Type_Point;
        }
        protected override void packMsgBody() {
            packField(_Type_Point);
        }
        protected override void unpackMsgBody() {
            unpackField(ref _Type_Point);
        }
        public byte Type {
            get {
                return (byte)(_Type_Point & 0x0F);
            }
            set {
                // Clears the low nibble and ORs in only the low four bits of value, leaving Point
                // untouched; setting Type to 0x13 on 0x50 gives 0x53, so Type reads 3.
                _Type_Point = (byte)((_Type_Point & 0xF0) | (value & 0x0F));
            }
        }
        public byte Point {
            get {
                return (byte)((_Type_Point >> 4) & 0x0F);
            }
            set {
                // Shifts value into the high nibble and drops anything above four bits; setting
                // Point to 2 on 0x07 gives 0x27, and Point 0x12 would also store only 2.
                _Type_Point = (byte)((_Type_Point & 0x0F) | ((value << 4) & 0xF0));
            }
        }
        /// <summary>
        /// For the byte 0x27 this prints Card(39:7, 2): the raw value in decimal, then Type, then
        /// Point.
        /// </summary>
        public string ToString() {
            return string.Format("Card({0}:{1}, {2})", _Type_Point, Type, Point);
        }
    };
#endregion

    /// <summary>
    /// Per-seat score data nested in the game-end and run-away messages; every per-seat array has
    /// ROOM_MAX_USERS (8) slots.
    /// </summary>
    public class ROOM_ScoreMoney : BasePacker {
        public const int _SIZE = 97;
        public byte UserNum;
        public byte[] roomStations = new byte[UpgradeMsgs.ROOM_MAX_USERS];
        /// <summary>
        /// Three reserved bytes with no accessor; they are still packed and unpacked between
        /// roomStations and iScore, so removing them would shift every field after them.
        /// </summary>
        private byte[] _res = new byte[3];
        public int[] iScore = new int[UpgradeMsgs.ROOM_MAX_USERS];        // 比赛前全部初始分
        public int[] iMoney = new int[UpgradeMsgs.ROOM_MAX_USERS];        // 本局游戏得分
        public byte[] zsUseProp = new byte[UpgradeMsgs.ROOM_MAX_USERS];
        public int iTax;  // 本局支付给代理商的钱
        public int iBonus; // 公社拿走的钱
        public int IsRecalcuted;  // 是否重新核算了 作桌主用
        public int iMaxTotalMoney;   //喇叭广播的最大总财富  
        public ROOM_ScoreMoney() {
        }
        protected override void packMsgBody() {
            packField(UserNum);
            packField(roomStations);
            packField(_res);
            packField(iScore);
            packField(iMoney);
            packField(zsUseProp);
            packField(iTax);
            packField(iBonus);
            packField(IsRecalcuted);
            packField(iMaxTotalMoney);
        }
        /// <summary>
        /// Arrays are passed without ref, so their data lands in the arrays allocated by the field
        /// initialisers; only scalar fields take ref.
        /// </summary>
        protected override void unpackMsgBody() {
            unpackField(ref UserNum);
            unpackField(roomStations);
            unpackField(_res);
            unpackField(iScore);
            unpackField(iMoney);
            unpackField(zsUseProp);
            unpackField(ref iTax);
            unpackField(ref iBonus);
            unpackField(ref IsRecalcuted);
            unpackField(ref iMaxTotalMoney);
        }
    };

    /// <summary>
    /// Played-card counts packed as bit fields, laid out by GameModule.SendPlayCards: two bits per
    /// suit and eight bits per point, with each int covering its own run of points. The ushort
    /// holds point row 12 in its low byte and the jokers above it; 14 bytes is three ints plus the
    /// ushort.
    /// </summary>
    public class BITCards : BasePacker {
        public const int _SIZE = 14;
        public int dwCards0;                // 牌组我自己的实现，与具体玩法相关了 CUpGrade_MY_UserPlayCards
        public int dwCards1;
        public int dwCards2;
        public ushort wCards3;
        protected override void packMsgBody() {
            packField(dwCards0);
            packField(dwCards1);
            packField(dwCards2);
            packField(wCards3);
        }
        protected override void unpackMsgBody() {
            unpackField(ref dwCards0);
            unpackField(ref dwCards1);
            unpackField(ref dwCards2);
            unpackField(ref wCards3);
        }
    }

    /// <summary>
    /// Score-card group that this file only reads: the count, then the card array, chief count, run
    /// count, key card, colour, colour kind and card type, an order that differs from the
    /// declarations.
    /// </summary>
    public class GUICards : BasePacker {
        public const int _SIZE = 52;
        /// <summary>
        /// _CUpGrade_USER_MAXNUMS gives 25 + 8 = 33 slots, and the constructor fills them with
        /// empty Cards before any unpack.
        /// </summary>
        private Card[] Cards = new Card[UpgradeMsgs._CUpGrade_USER_MAXNUMS];
        public int iTotalCardsNum;      // 牌数
        public byte bychiefNum;         // 首牌的数量
        public byte byNodeNums;         // 连牌总数 
        public emCOLORType Color;       // 花色，没花色的表示是对
        public emCOLORKind ClKind;      // 花色类别，红色，还是黑色
        public emCARDType Ct;           // 牌型
        public Card KeyCard = new Card();  // 关键点数的牌,对和连牌
        public GUICards() {
            for(int i = 0; i < UpgradeMsgs._CUpGrade_USER_MAXNUMS; ++i) Cards[i] = new Card();
        }
        protected override void unpackMsgBody() {
            unpackField(ref iTotalCardsNum);
            unpackField(Cards);
            unpackField(ref bychiefNum);
            unpackField(ref byNodeNums);
            unpackField(ref KeyCard);
            unpackField(ref Color);
            unpackField(ref ClKind);
            unpackField(ref Ct);
        }
    }

    // 叫点（多数情况下用户亮数）
    public class CUpGrade_MY_CallChief : BasePacker {
        /// <summary>
        /// Client call-chief request whose only field is a CALLChief, so its _SIZE equals
        /// CALLChief._SIZE (13); GameModule.SendCallChief builds it.
        /// </summary>
        public const int _SIZE = 13;
        public CALLChief m_CallChief = new CALLChief();
        protected override void packMsgBody() {
            packField(m_CallChief);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_CallChief);
        }
    };

    // 自己出牌
    public class CUpGrade_MY_PlayCards : BasePacker {
        /// <summary>
        /// Client play request wrapping a single BITCards that GameModule.SendPlayCards fills bit
        /// by bit.
        /// </summary>
        public const int _SIZE = 14; // sizeof(BITCards)
        public BITCards m_PlayedCards = new BITCards();
        protected override void packMsgBody() {
            packField(m_PlayedCards);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_PlayedCards);
        }
    };

    // 游戏开始      WCUpGrade_MSG_GAMEBEGIN = 32;
    public class CUpGrade_MY_GameBegin : BasePacker {
        /// <summary>
        /// Game-start broadcast: the hand is _CUpGrade_USER_BASENUMS (25) one-byte cards packed
        /// before the state, and 29 − 25 leaves four bytes for the state.
        /// </summary>
        public const int _SIZE = 29;
        public emGameStateUG m_GameState;//开始后设置为CUGS_CALLCHIEF
        public Card[] m_MyHandCards = new Card[UpgradeMsgs._CUpGrade_USER_BASENUMS];
        public CUpGrade_MY_GameBegin() {
            for(int i = 0; i < UpgradeMsgs._CUpGrade_USER_BASENUMS; ++i) m_MyHandCards[i] = new Card();
        }
        protected override void packMsgBody() {
            // Passes the card count 25 explicitly here, where the table-card packs elsewhere pass
            // 0.
            packField(m_MyHandCards, UpgradeMsgs._CUpGrade_USER_BASENUMS, false);
            packField(m_GameState);
        }
        protected override void unpackMsgBody() {
            // The hand array is read in place, so the 25 Cards made by the constructor receive the
            // data.
            unpackField(m_MyHandCards);
            unpackField(ref m_GameState);
        }
    };

    // 服务端广播游戏结束消息  WCUpGrade_MSG_GAMEEND20 = 57;
    public class CUpGrade_MY_GameEnd20 : BasePacker {
        /// <summary>
        /// Game-end broadcast: chief card, vice point, banker, both scores, the flag, round count
        /// and id come first, then the table cards, the upgrade scores and finally the nested
        /// ROOM_ScoreMoney.
        /// </summary>
        public const int _SIZE = 245;
        public Card[] m_ocTableCards = new Card[UpgradeMsgs._CUpGrade_TABLENUMS];  //初始6张倒扣的底牌
        public CARDIndex m_ChiefIndex;
        public emCARDPoint m_VicePoint;
        public byte m_byBanker;           // 本局庄家
        /// <summary>
        /// Sized by _CUpGrade_TABLENUMS (8), the same count as the table cards.
        /// </summary>
        public int[] m_iUpgradeScore = new int[UpgradeMsgs._CUpGrade_TABLENUMS];      // 0-4每个用户的升级类

        public short m_nTotalScore;  // 输赢总财富每个人的输赢都不样
        public short m_nDigScore;    // 掘地分
        public byte m_bIsGameing;    // 是否在游戏

        public byte m_byroundNums;     //游戏大局
        public int m_idb;  // 全局唯一编号
        public ROOM_ScoreMoney m_roomScores;     // 这句局每个玩家输赢信息

        /// <summary>
        /// Creates the nested packers and the eight table Cards, so a new instance can be packed
        /// and the array can be unpacked in place.
        /// </summary>
        public CUpGrade_MY_GameEnd20() {
            m_ChiefIndex = new CARDIndex();
            m_roomScores = new ROOM_ScoreMoney();
            for(int i = 0; i < UpgradeMsgs._CUpGrade_TABLENUMS; ++i) m_ocTableCards[i] = new Card();
        }
        protected override void packMsgBody() {
            packField(m_ChiefIndex);
            packField(m_VicePoint);
            packField(m_byBanker);
            packField(m_nTotalScore);
            packField(m_nDigScore);
            packField(m_bIsGameing);
            packField(m_byroundNums);
            packField(m_idb);
            packField(m_ocTableCards, 0, false);
            packField(m_iUpgradeScore);
            packField(m_roomScores);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_ChiefIndex);
            unpackField(ref m_VicePoint);
            unpackField(ref m_byBanker);
            unpackField(ref m_nTotalScore);
            unpackField(ref m_nDigScore);
            unpackField(ref m_bIsGameing);
            unpackField(ref m_byroundNums);
            unpackField(ref m_idb);
            unpackField(m_ocTableCards);
            unpackField(m_iUpgradeScore);
            unpackField(ref m_roomScores);
        }
    };

    // 玩家叫点     WCUpGrade_MSG_USERCALLCHIEF = 34;
    public class CUpGrade_MY_UserCallCheif : BasePacker {
        public const int _SIZE = 22;
        /// <summary>
        /// Here the state travels as a plain int and this property casts it to emGameStateUG; it
        /// has no setter, so code that fills the message assigns m_GameState directly.
        /// </summary>
        public emGameStateUG GameState { get { return (emGameStateUG)m_GameState; } }
        public byte m_byUser;           //1.34消息叫点用户           2. WCUpGrade_MY_UserFillUpCards 发送扣底的用户编号
        public int m_GameState;         // 什么状态  CUGS_CALLCHIEF
        public byte m_byBanker;         // 庄家，开始时赋值
        public byte m_byNewCardTurn;    // 发牌完毕，发牌字段改变值为0
        public byte m_byNewFirstPlayer;
        public byte m_byNewMaxPlayer;
        public CALLChief m_CallChief = new CALLChief();         //叫点
        /// <summary>
        /// The nested CALLChief goes first on the wire, ahead of the user byte and the int state.
        /// </summary>
        protected override void packMsgBody() {
            packField(m_CallChief);
            packField(m_byUser);
            packField(m_GameState);
            packField(m_byBanker);
            packField(m_byNewCardTurn);
            packField(m_byNewFirstPlayer);
            packField(m_byNewMaxPlayer);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_CallChief);
            unpackField(ref m_byUser);
            unpackField(ref m_GameState);
            unpackField(ref m_byBanker);
            unpackField(ref m_byNewCardTurn);
            unpackField(ref m_byNewFirstPlayer);
            unpackField(ref m_byNewMaxPlayer);
        }
    };

    // 玩家扣底牌   WCUpGrade_MSG_USERFILLUPCARDS = 36;
    public class CUpGrade_MY_UserFillUpCards : BasePacker {
        /// <summary>
        /// Bottom-card message built by GameModule.SendFillCards; the table cards are packed first,
        /// then the user, the state and the single-byte fields.
        /// </summary>
        public const int _SIZE = 17;
        public byte m_byUser;
        public emGameStateUG m_GameState;
        public byte m_byNewCardTurn;
        public byte m_byNewFirstPlayer;
        public byte m_byNewMaxPlayer;
        public byte m_bHaveCard;   // 庄家醒牌用
        public Card[] _m_ocTableCards = new Card[UpgradeMsgs._CUpGrade_TABLENUMS];  //初始6张倒扣的底牌
        /// <summary>
        /// Indexing through the m_ocTableCards getter returns the backing array itself, so this
        /// fills _m_ocTableCards with eight empty Cards.
        /// </summary>
        public CUpGrade_MY_UserFillUpCards() {
            for(int i = 0; i < UpgradeMsgs._CUpGrade_TABLENUMS; ++i) m_ocTableCards[i] = new Card();
        }
        /// <summary>
        /// Assigning does not keep the caller's array: it copies the first eight cards of value
        /// into new Card objects in the existing backing array, so value needs at least eight
        /// non-null entries, and entries after the eighth are ignored.
        /// </summary>
        public Card[] m_ocTableCards { get{return _m_ocTableCards; } set {
                for(int i = 0; i < UpgradeMsgs._CUpGrade_TABLENUMS; ++i) _m_ocTableCards[i] = new Card(value[i]);
        }
        }
        /// <summary>
        /// Each element is typed Card, so c.ToString() reaches Card's own method and prints the raw
        /// byte, Type and Point of every card.
        /// </summary>
        public string ToString() {
            return string.Format("cards[]= {0}", new object[] {
                string.Join(", ", Array.ConvertAll(_m_ocTableCards, c => c.ToString()))
        });
        }
        protected override void packMsgBody() {
            packField(_m_ocTableCards, 0, false);
            packField(m_byUser);
            packField(m_GameState);
            packField(m_byNewCardTurn);
            packField(m_byNewFirstPlayer);
            packField(m_byNewMaxPlayer);
            packField(m_bHaveCard);
        }
        protected override void unpackMsgBody() {
            unpackField(_m_ocTableCards);
            unpackField(ref m_byUser);
            unpackField(ref m_GameState);
            unpackField(ref m_byNewCardTurn);
            unpackField(ref m_byNewFirstPlayer);
            unpackField(ref m_byNewMaxPlayer);
            unpackField(ref m_bHaveCard);
        }
    };

    // 玩家出牌 WCUpGrade_MSG_USERPLAYCARDS  = 37;
    public class CUpGrade_MY_UserPlayCards : BasePacker {
        public const int _SIZE = 41; //14+14+13;    
        public BITCards m_PlayedCards = new BITCards();             //通知
        public byte m_byUser;
        public byte m_byPunshNums;
        public emPLAYCARDRes m_Result;      //通知接收
        public byte m_byNewCardTurn;
        public emGameStateUG m_GameState;
        public byte m_byNewFirstPlayer;
        public byte m_byNewMaxPlayer;                                //通知
        public BITCards m_PlayedBatchLittleCards = new BITCards();  // 通知没初始化， byPunshNums 以解包为准

        /// <summary>
        /// Both BITCards groups are written back to back before the single-byte and state fields,
        /// whereas in the declarations the batch group comes last.
        /// </summary>
        protected override void packMsgBody() {
            packField(m_PlayedCards);
            packField(m_PlayedBatchLittleCards);
            packField(m_byUser);
            packField(m_byPunshNums);
            packField(m_Result);
            packField(m_byNewCardTurn);
            packField(m_GameState);
            packField(m_byNewFirstPlayer);
            packField(m_byNewMaxPlayer);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_PlayedCards);
            unpackField(ref m_PlayedBatchLittleCards);
            unpackField(ref m_byUser);
            unpackField(ref m_byPunshNums);
            unpackField(ref m_Result);
            unpackField(ref m_byNewCardTurn);
            unpackField(ref m_GameState);
            unpackField(ref m_byNewFirstPlayer);
            unpackField(ref m_byNewMaxPlayer);
        }
    };

    // 玩家出牌动画播完消息 WCUpGrade_MSG_BatchLittleCardsEnd = 38;
    public class CUpGrade_MY_BatchLittleCardsEnd : BasePacker {
        public const int _SIZE = 1; //byte.sizeof
        public byte m_byUser;
        protected override void packMsgBody() {
            packField(m_byUser);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_byUser);
        }
    }

   // 服务端广播消息,玩家逃跑消息        WCUpGrade_MSG_USERRUNAWAY20 = 74;
   public class CUpGrade_MY_UserRunAway20 : BasePacker {
       /// <summary>
       /// Wraps only a ROOM_ScoreMoney, so its _SIZE of 97 matches ROOM_ScoreMoney._SIZE.
       /// </summary>
       public const int _SIZE = 97;
       public ROOM_ScoreMoney m_roomScores = new ROOM_ScoreMoney();
       protected override void packMsgBody() {
            packField(m_roomScores);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_roomScores);
        }
    };

    // 游戏数据         WCUpGrade_MSG_GAMEDATA = 47;
    public class CUpGrade_MY_GameData : BasePacker {
        /// <summary>
        /// Reconnection snapshot of the whole table state; pack and unpack both follow the
        /// declaration order exactly, field by field.
        /// </summary>
        public const int _SIZE = 238;
        public emGAMEDataType m_GameDataType;       // GDT_SENDSTATION 使用
        public GAMERule m_Rule;
        public Card[] m_ocTableCards;   // 倒底用的牌
        public BITCards m_MyHandCards;  // 手中的牌， 4张倒底牌已经加入进去了
        public BITCards[] m_PlayedCards;    //  桌面上各自打出的牌，无发牌时是空
        public GUICards m_ocScoreCards; //s存放着分的牌
        public byte m_byCallChiefUser;      // 应该自己叫首牌时，这个字段是自己的索引, 需要叫首牌时查询
        public byte m_byCallChiefNum;       // 当前叫的点数个数
        public CARDIndex m_ChiefIndex;      // 所选的主牌的view索引（早先的实现方式，现在可以不用处理）
        public emCARDPoint m_VicePoint;     // 当前选择的副点数
        public byte m_byBanker;             // 庄家
        public byte m_byFirstPlayer;        //游戏开始后，当前出牌人（第一个出牌的人） 断线重连的游戏数据包 建议理解为地主(庄)的下家
        public byte m_byMaxPlayer;          // 无人出牌或扣底时，出牌最大者
        public byte m_byCardTurn;           // 主动出牌计数器 断线重连的游戏数据包 地主进行出牌的次数（抠底不算）
        public short m_nTotalScore;         // 桌面上所有输赢财富总和  掘地分总和
        public short m_nDigScore;           // 掘地分总和, 单局结束时，输赢财富计算，以此为计算依据， 掘地分总和；闲家本轮获得的分数
        public emGameStateUG m_prevGameState;      // 上一个游戏状态
        public emGameStateUG m_GameState;      // 当前游戏状态
        public byte m_isShowBatchTime;      // 发送甩牌状态：1-显示甩牌时间；  0-不显示
        public byte m_bIsGameing;           // 是否游戏中
        public byte m_byroundNums;          // 当前大局中的小局数（当前打的是第几局，初始化或结束时为0）
        public byte[] m_bIsTrust; //所有玩家当前托管状态
        public byte m_bylastFillCard;       // 庄扣底的用户（游戏开始庄扣底时）
        public byte[] m_iTrustCount;       //所有玩家托管状态剩余托管时间 300秒最大
        public CALLChief m_CallStatus;      // 叫庄的信息
        public byte[] m_byRoundScore;      // 闲家每轮赢得的掘地分数
        public byte m_bymyTotalCardsNum;    // 玩家手里牌的数量
        public int[] m_iTatolAchievementScore;      // 闲家赢得的掘地分数总和成绩
        public int[] m_iPerRoundAchievementScore; // 个人闲家每轮赢得的掘地分数成绩
        /// <summary>
        /// Builds every nested packer and array up front: the per-player arrays get
        /// _CUpGrade_MAX_USERS (4) slots and the table cards get _CUpGrade_TABLENUMS (8).
        /// </summary>
        public CUpGrade_MY_GameData() {
            m_Rule = new GAMERule();
            m_MyHandCards = new BITCards();
            m_ocScoreCards = new GUICards();
            m_ChiefIndex = new CARDIndex();
            m_CallStatus = new CALLChief();
            m_ocTableCards = new Card[UpgradeMsgs._CUpGrade_TABLENUMS];
            m_PlayedCards = new BITCards[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_bIsTrust = new byte[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_iTrustCount = new byte[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_byRoundScore = new byte[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_iTatolAchievementScore = new int[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_iPerRoundAchievementScore = new int[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_bIsTrust = new byte[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_iTrustCount = new byte[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_byRoundScore = new byte[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_iTatolAchievementScore = new int[UpgradeMsgs._CUpGrade_MAX_USERS];
            m_iPerRoundAchievementScore = new int[UpgradeMsgs._CUpGrade_MAX_USERS];

            // Creating an array only makes null slots, so the elements are created one by one and
            // every slot holds an object before packing or unpacking.
            for(int i = 0; i < UpgradeMsgs._CUpGrade_TABLENUMS; ++i) m_ocTableCards[i] = new Card();
            for(int i = 0; i < UpgradeMsgs._CUpGrade_MAX_USERS; ++i) m_PlayedCards[i] = new BITCards();
        }
        protected override void packMsgBody() {
            packField(m_GameDataType);
            packField(m_Rule);
            packField(m_ocTableCards,0,false);
            packField(m_MyHandCards);
            packField(m_PlayedCards,0,false);
            packField(m_ocScoreCards);
            packField(m_byCallChiefUser);
            packField(m_byCallChiefNum);
            packField(m_ChiefIndex);
            packField(m_VicePoint);
            packField(m_byBanker);
            packField(m_byFirstPlayer);
            packField(m_byMaxPlayer);
            packField(m_byCardTurn);
            packField(m_nTotalScore);
            packField(m_nDigScore);
            packField(m_prevGameState);
            packField(m_GameState);
            packField(m_isShowBatchTime);
            packField(m_bIsGameing);
            packField(m_byroundNums);
            packField(m_bIsTrust);
            packField(m_bylastFillCard);
            packField(m_iTrustCount);
            packField(m_CallStatus);
            packField(m_byRoundScore);
            packField(m_bymyTotalCardsNum);
            packField(m_iTatolAchievementScore);
            packField(m_iPerRoundAchievementScore);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_GameDataType);
            unpackField(ref m_Rule);
            // Arrays are read into the instances made by the constructor, while nested packers and
            // scalars go through ref.
            unpackField(m_ocTableCards);
            unpackField(ref m_MyHandCards);
            unpackField(m_PlayedCards);
            unpackField(ref m_ocScoreCards);
            unpackField(ref m_byCallChiefUser);
            unpackField(ref m_byCallChiefNum);
            unpackField(ref m_ChiefIndex);
            unpackField(ref m_VicePoint);
            unpackField(ref m_byBanker);
            unpackField(ref m_byFirstPlayer);
            unpackField(ref m_byMaxPlayer);
            unpackField(ref m_byCardTurn);
            unpackField(ref m_nTotalScore);
            unpackField(ref m_nDigScore);
            unpackField(ref m_prevGameState);
            unpackField(ref m_GameState);
            unpackField(ref m_isShowBatchTime);
            unpackField(ref m_bIsGameing);
            unpackField(ref m_byroundNums);
            unpackField(m_bIsTrust);
            unpackField(ref m_bylastFillCard);
            unpackField(m_iTrustCount);
            unpackField(ref m_CallStatus);
            unpackField(m_byRoundScore);
            unpackField(ref m_bymyTotalCardsNum);
            unpackField(m_iTatolAchievementScore);
            unpackField(m_iPerRoundAchievementScore);
        }
    }

    // 发牌完毕     WCUpGrade_MSG_DEALEND = 48;
    public class CUpGrade_MY_DealEnd : BasePacker {
        public const int _SIZE = 15;    //1+1+1+4+8
        public byte m_byRandUser;   // 开始选庄使用的编号
        public emCOLORType m_ChiefColor;        // 默认主花色
        public Card[] m_ocTableCards = new Card[UpgradeMsgs._CUpGrade_TABLENUMS];  //初始6张倒扣的底牌
        public byte m_byBanker;     // 庄家，开始时赋值
        public byte m_bHaveCard;    // 庄家控牌标志
        /// <summary>
        /// Fills the eight table-card slots so that unpackField can read into them in place.
        /// </summary>
        public CUpGrade_MY_DealEnd() {
            for(int i = 0; i < UpgradeMsgs._CUpGrade_TABLENUMS; ++i) m_ocTableCards[i] = new Card();
        }
        protected override void packMsgBody() {
            packField(m_byRandUser);
            packField(m_ChiefColor);
            packField(m_ocTableCards, 0, false);
            packField(m_byBanker);
            packField(m_bHaveCard);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_byRandUser);
            unpackField(ref m_ChiefColor);
            unpackField(m_ocTableCards);
            unpackField(ref m_byBanker);
            unpackField(ref m_bHaveCard);
        }
    };

    // 设置打牌规则      WCUpGrade_MSG_SETRULE  = 1;
    public class CUpGrade_MY_SetRule : BasePacker {
        /// <summary>
        /// Rule-change request: the nested GAMERule is packed before the reason, and _SIZE 16 is
        /// GAMERule's 12 plus four for the reason.
        /// </summary>
        public const int _SIZE = 16;
        public emRULEReason m_Reason;   // 调整原因
        public GAMERule m_Rule = new GAMERule();   // 规则
        protected override void packMsgBody() {
            packField(m_Rule);
            packField(m_Reason);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_Rule);
            unpackField(ref m_Reason);
        }
    };

    // 设置托管         WCUpGrade_MSG_SETTRUST = 6;
    public class CUpGrade_MY_SetTrust : BasePacker {
        /// <summary>
        /// One-byte request that GameModule.SendSetTrust fills.
        /// </summary>
        public const int _SIZE = 1;
        public byte m_bIsTrust;     // 是否托管，1 是，0 否
        protected override void packMsgBody() {
            packField(m_bIsTrust);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_bIsTrust);
        }
    };

    // 设置托管      WCUpGrade_MSG_USER_TRUST = 53;
    public class CUpGrade_MY_UserTrust : BasePacker {
        /// <summary>
        /// Broadcast form of the trust setting: the flag comes before the seat byte.
        /// </summary>
        public const int _SIZE = 2;
        public byte m_bIsTrust;     // 是否托管，1 是，0 否
        public byte m_byuser;     // 玩家
        protected override void packMsgBody() {
            packField(m_bIsTrust);
            packField(m_byuser);
        }
        protected override void unpackMsgBody() {
            unpackField(ref m_bIsTrust);
            unpackField(ref m_byuser);
        }
    };
    // 重置桌面上玩家出的牌  56
    // 动画显示出牌 55 消息没有定义
}
