/*
 * Keeps the client's hall state in static fields shared by the whole process: the player's own
 * profile and extra data, server and room lists, and the current seat. Nothing here locks, so
 * concurrent access is up to callers. ClearUserData replaces the profile objects; ClearLevelSvrLst
 * and SortLevelSvrLst empty or order the per-field ServerRoom lists.
 */
using System;
using System.Collections;

namespace Eldeto.Common
{
    /// <summary>
    /// 大厅状态: 自己的信息, 服务器/房间列表, 当前桌位
    /// </summary>
    public static class HallLogic
    {
        public class SelfInfo
        {
            public uint dwUserID;
            public uint dwDynamicUserID;
            public uint dwServerID;
            public byte byUserLogo;
            /// <summary>
            /// Allocated at 16 bytes up front, so a fresh SelfInfo never has a null serial buffer.
            /// </summary>
            public byte[] bySerialNumberJY = new byte[16];
            public ushort wSort;
            public byte byType;
            public byte bySex;
            public string nickname = "";

            public int iScores;
            public int iMoney;
            public int iBankMoney;
            public uint lTotal;
            public uint lWin;
            public uint lLose;
            public uint lMinScore;
            public byte bRunAway;
            public byte bLimitIP;
            public byte bCut;
            public byte bHasBankPsw;
            public byte bMaxCut;
            public byte bMaxRunAway;
            public ushort wDifScore;
            public ushort wMinNetSpeed;

            public uint dwBeginExperience;
            public uint dwDegreeID;
            public uint dwThisExperience;
            public uint dwCurrExperience;
            public int iCharms;
            public int iReliveTime;
            public long mHonor;
            public int mDaShiFen;
        }

        public class UserDataExInfo
        {
            public WPServer_CommonInfo_Res CommonInfo;
            /// <summary>
            /// userData is allocated here so the Self* and Vip properties can read through it;
            /// CommonInfo starts null.
            /// </summary>
            public Plugin_UserData userData = new Plugin_UserData();
            public string XmlInfo = "";
        }

        public static class Room
        {
            /// <summary>
            /// 房间里的子消息号
            /// </summary>
            public enum Sub : byte
            {
                WPSERVER_HINT_MSG = WpMsgs.WP_MSG_ID_HALL_HINT_MSG,
            }
        }

        /// <summary>
        /// Replaced, not mutated, by ClearUserData; code holding the old reference keeps seeing the
        /// old object.
        /// </summary>
        public static SelfInfo m_selfinfo = new SelfInfo();
        public static UserDataExInfo UserDataEx = new UserDataExInfo();
        public static string m_mobile_number = "";

        // string[]{id, name, users, maxUsers, moneyType}
        public static ArrayList serverlist = new ArrayList();
        // ServerRoom
        public static ArrayList serverlistex = new ArrayList();
        public static ArrayList raceserverlist = new ArrayList();
        public static ArrayList score_limit_list = new ArrayList();
        public static ArrayList table_users = new ArrayList();
        // 场次(1..3) -> ServerRoom
        public static Hashtable levelserverlist = new Hashtable();
        // wActID -> ServerNode
        public static Hashtable m_serverlist = new Hashtable();
        // 按场次(FIELD_TYPE)分的ServerRoom列表
        public static ArrayList[] LevelServerList = { new ArrayList(), new ArrayList(), new ArrayList() };

        public static byte curr_station;
        public static byte curr_table;
        public static byte curr_chair;
        public static ushort curr_roomid;

        public static bool IsCutUserReturn;
        public static bool login_with_mobile;
        public static bool PswChanged;
        public static int _iGoldIngots;

        /// <summary>
        /// These shortcuts read through the current m_selfinfo and UserDataEx on each call, so they
        /// follow the objects ClearUserData swaps in.
        /// </summary>
        public static int SelfScore { get { return m_selfinfo.iScores; } }
        public static long SelfHonor { get { return m_selfinfo.mHonor; } }
        public static long SelfGoldPoint { get { return UserDataEx.userData.iGoldPoint; } }
        public static int SelfGoldIngots { get { return _iGoldIngots; } }
        public static bool IsVip { get { return UserDataEx.userData.IsVip; } }
        public static int VipId { get { return UserDataEx.userData.iVip; } }

        /// <summary>
        /// Empties the per-field lists and the level-keyed table but keeps the three ArrayList
        /// objects, so references to them stay valid.
        /// </summary>
        public static void ClearLevelSvrLst()
        {
            foreach (ArrayList list in LevelServerList)
                list.Clear();
            levelserverlist.Clear();
        }

        /// <summary>
        /// Resets only the player's own data; server lists, seat position, mobile number and login
        /// flags keep their values.
        /// </summary>
        public static void ClearUserData()
        {
            m_selfinfo = new SelfInfo();
            UserDataEx = new UserDataExInfo();
            _iGoldIngots = 0;
            PswChanged = false;
        }

        /// <summary>
        /// Orders ServerRoom entries by server_id; the casts throw if a list holds anything else.
        /// </summary>
        private class ByServerId : IComparer
        {
            public int Compare(object x, object y)
            {
                return ((ServerRoom)x).server_id.CompareTo(((ServerRoom)y).server_id);
            }
        }

        /// <summary>
        /// Sorts each field's list in place by ascending server_id; ArrayList.Sort is unstable, so
        /// rooms with equal ids may swap, and levelserverlist is untouched.
        /// </summary>
        public static void SortLevelSvrLst()
        {
            foreach (ArrayList list in LevelServerList)
                list.Sort(new ByServerId());
        }
    }
}
