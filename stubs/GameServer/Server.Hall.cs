// Stand-in for the game's servers: the hall: the values it asks for at its start and entering a room.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>Where a connection is: the room it logged in to (WPServer_HallLogin), then its table and station (1-4).</summary>
    public class Seat
    {
        public Room Room;
        public byte Table;
        public byte Station;
    }

    public partial class Server
    {
        // WPServer_ComeInRoomFail.STATE
        public const byte FailUserScoreLow = 8, FailUserScoreHigh = 9;

        // the rooms' score limits (ST_GameScoreLimit) by level, 0 = none; the low ones are the "condition" of www/gameConfig_tlj.xml
        public static readonly int[] LowLimits = { 0, 1000, 5000 };
        public static readonly int[] HighLimits = { 0, 1500, 0 };

        /// <summary>The seat of each connection that entered a game server; the three other stations of its table are the stand-in's.</summary>
        public readonly Dictionary<Session, Seat> Seats = new Dictionary<Session, Seat>();
        private int m_nextTable;

        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchHall(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                case (3, 141):  // WPServer_GSUser_Req{dwUserID, iGameID, iUserData} -> the rooms' users and score limits
                    s.Send(3, 142, roomList((w, room) => { w.Write((int)room.Id); w.Write((int)room.Users); }));
                    s.Send(3, 130, roomList((w, room) =>
                    {
                        w.Write(room.Id);
                        w.Write(LowLimits[room.Level - 1]);
                        w.Write(HighLimits[room.Level - 1]);
                    }));
                    return true;
                case (3, 125):  // WP_WPServer_GetExtraInfo{wGameID, userID, ...} -> WP_WPServer_RespExtraInfo{userID, i64Honour, iUserData0-3}
                {
                    r.U16();
                    Account a = accountFor(s, r.U32());
                    if (a != null)
                        s.Send(3, 126, Body.Make(w => { w.Write(a.Id); w.Write(a.Honour); w.WriteZeros(16); }));
                    return true;
                }
                case (3, 245):  // WPServer_UserGoldIngotsReq -> WPServer_UserGoldIngotsResp{iGoldIngots}
                    if (s.Account != null)
                        s.Send(3, 246, Body.Make(w => w.Write(s.Account.GoldIngots)));
                    return true;
                case (7, 54):   // MatchSvr_AwardRoom_Req2{dwUserID, gameID, iReserved1} -> _List_Resp2{dwUserID, flag, bNum, buff[1024]}:
                {               // no match rooms, no prizes: one empty head-and-tail part
                    uint userId = r.U32();
                    s.Send(7, 55, Body.Make(w => { w.Write(userId); w.Write((byte)0x0A); w.Write((byte)0); w.WriteZeros(1024); }));
                    return true;
                }
                case (3, 30):   // WPServer_CONNECT_GS_SIMPLE{dwIP, dwPort, wGameID} -> _Ret{iRes}, WPServer_Hal_ServerInfo21
                    s.Send(3, 31, Body.Make(w => w.Write(0)));
                    s.Send(3, 42, Body.Make(w =>
                    {
                        w.Write((byte)0);           // iMaxWatchers
                        w.Write((byte)0);           // bIsVisitorRoom
                        w.Write((short)255);        // iMaxRooms
                        w.WriteZeros(29);           // fees, taxes and times: none
                        w.Write((ushort)1);         // wFlagId: score room
                        w.WriteStr("积分", 7);
                        w.WriteStr("分", 7);
                        w.Write(1f);                // fMoneyRate
                        w.Write((ushort)0);         // wPortion
                    }));
                    return true;
                case (3, 36):   // WPServer_HallLogin
                    onHallLogin(s, r);
                    return true;
                case (3, 91):   // WP_WPServerFindSeat{byRequest}
                    onFindSeat(s);
                    return true;
                case (3, 62):   // WPServer_RoomLeft{byRequest} -> WPServer_YouLeftRoom{byRequest}
                    lock (Seats)
                        Seats.Remove(s);
                    leaveTable(s.Account);
                    s.Send(3, 63, Body.Make(w => w.Write(r.U8())));
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>WPServer_GSUser_Resp / WPServer_ScoreLimitList: {count, a node per room in listInfo[1024]}.</summary>
        private static byte[] roomList(Action<BinaryWriter, Room> node)
        {
            byte[] list = Body.Make(w =>
            {
                foreach (Room room in Rooms)
                    node(w, room);
            });
            return Body.Make(w => { w.Write((ushort)Rooms.Length); w.Write(list); w.WriteZeros(1024 - list.Length); });
        }

        private static Room roomById(uint id)
        {
            return Array.Find(Rooms, room => room.Id == id);
        }

        private void onHallLogin(Session s, BodyReader r)
        {
            uint userId = r.U32();
            Room room = roomById(r.U32());  // then userID, name[49], psw[33], ...: the connection's login stands
            Account a = s.Account;
            if (a == null || a.Id != userId || room == null)
            {
                // WPServer_HallLogin_Ret{iRes = eFail, szFailInfo[128]}
                s.Send(3, 37, Body.Make(w => { w.Write(-1); w.WriteStr(a == null ? "请先登录" : "没有这个房间", 128); }));
                return;
            }
            lock (Seats)
                Seats[s] = new Seat { Room = room };
            Table t = TableOf(a);
            // WPServer_Hall_UserData22{bSize, dataInfo[1024]} with self: {_userID, bState, eMoney, lScores, roomID, roomStation, bSex, strName[49]}
            s.Send(3, 40, Body.Make(w =>
            {
                w.Write((byte)1);
                w.Write(a.Id);
                w.Write((byte)0);
                w.Write(a.Money);
                w.Write(a.Score);
                w.Write(t == null ? (byte)0 : t.Id);                  // roomID, roomStation: the table it still sits at
                w.Write((byte)(t == null ? 0 : t.SeatOf(a) + 1));
                w.Write(a.Sex);
                w.WriteStr(a.NickName, 49);
                w.WriteZeros(1024 - 65);
            }));
            // WPServer_YourGameData22{lScore, eMoney, dwRight, lTotal, lWin, lLose, ...}: 60 bytes
            s.Send(3, 39, Body.Make(w => { w.Write(a.Score); w.Write(a.Money); w.Write(0); w.Write(a.Won + a.Lost); w.Write(a.Won); w.Write(a.Lost); w.WriteZeros(36); }));
            s.Send(3, 37, Body.Make(w => { w.Write(0); w.WriteStr("", 128); }));
            resumeTable(s);
        }

        /// <summary>A table of its own with the stand-in's three players, or the refusal when the score is outside the room's limits.</summary>
        private void onFindSeat(Session s)
        {
            Seat seat;
            lock (Seats)
                Seats.TryGetValue(s, out seat);
            Account a = s.Account;
            if (seat == null || a == null)
            {
                s.Send(3, 92, Body.Make(w => w.WriteZeros(2)));    // no seat
                return;
            }
            int level = seat.Room.Level - 1;
            if (a.Score < LowLimits[level] || (HighLimits[level] > 0 && a.Score > HighLimits[level]))
            {
                // WPServer_ComeInRoomFail{bState}
                s.Send(3, 61, Body.Make(w => w.Write(a.Score < LowLimits[level] ? FailUserScoreLow : FailUserScoreHigh)));
                return;
            }
            lock (Seats)
                seat.Table = (byte)(m_nextTable++ % 255 + 1);
            seat.Station = 1;
            SeatAt(s, seat.Room, seat.Table);
            s.Send(3, 92, Body.Make(w => { w.Write(seat.Table); w.Write(seat.Station); }));
            s.Send(3, 93, tableUsers(a, seat.Table));
            // WP_WPServe_UserComeInRoomEX for self
            s.Send(3, 94, Body.Make(w =>
            {
                w.Write(a.Id);
                w.Write((ushort)seat.Table);
                w.Write(seat.Station);
                w.Write(a.Sex);
                w.Write((byte)0);           // bRunAway
                w.Write((byte)0);           // bCut
                w.Write(a.Money);
                w.Write(a.Score);
                w.WriteZeros(4 * 3);        // win, lose, total
                w.Write(a.Honour);
                w.WriteZeros(4 * 4);        // iUserData0-3
                w.WriteStr(a.NickName, 49);
            }));
        }

        /// <summary>WP_MSG_ID_TableUser_EX{wUserNum, ST_Simple_TableUser_EX[4]}: the others at the table, ready.</summary>
        private static byte[] tableUsers(Account a, byte table)
        {
            return Body.Make(w =>
            {
                w.Write((ushort)3);
                for (byte station = 2; station <= 4; station++)
                {
                    w.Write(BotId(table, station));
                    w.Write(station);
                    w.Write((byte)(station % 2));   // bSex
                    w.Write((byte)128);             // byStates: ready
                    w.Write(a.Money);
                    w.Write(a.Score);
                    w.WriteZeros(4 * 3 + 8);        // win, lose, total, honour
                    w.WriteStr(BotName(station), 49);
                }
                w.WriteZeros(84);
            });
        }

        /// <summary>The user id of the stand-in's player at a table's station.</summary>
        public static uint BotId(byte table, byte station)
        {
            return 900000u + table * 10u + station;
        }

        public static string BotName(byte station)
        {
            return "电脑" + station;
        }
    }
}
