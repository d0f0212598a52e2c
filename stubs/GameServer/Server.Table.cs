// Stand-in for the game's servers: the game table: ready, the hand of Upgrade, trust, changing table and coming back.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>ELDETO_DEAL_SEED: the deals of every table follow this seed, so a run can be repeated.</summary>
        public int? DealSeed = int.TryParse(Environment.GetEnvironmentVariable("ELDETO_DEAL_SEED"), out int seed) ? seed : (int?)null;
        /// <summary>Scales the table's pauses (1 = the pace the client's animations need).</summary>
        public double TablePace = 1;

        private readonly Dictionary<uint, Table> m_tables = new Dictionary<uint, Table>();    // by account id

        /// <summary>The table the account sits at, or null.</summary>
        public Table TableOf(Account a)
        {
            lock (m_tables)
                return a != null && m_tables.TryGetValue(a.Id, out Table t) ? t : null;
        }

        /// <summary>A new table in the room with the session's player at the first station and the stand-in's three.</summary>
        public Table SeatAt(Session s, Room room, byte id)
        {
            Table t = new Table(this, room, id);
            t.Seats[0].Session = s;
            t.Seats[0].Account = s.Account;
            leaveTable(s.Account);
            lock (m_tables)
                m_tables[s.Account.Id] = t;
            return t;
        }

        /// <summary>After the hall login of an account that still sits at a table: its seat, the others there and the hand (25,47).</summary>
        private void resumeTable(Session s)
        {
            Table t = TableOf(s.Account);
            if (t == null)
                return;
            lock (t)
            {
                int seat = t.SeatOf(s.Account);
                t.Seats[seat].Session = s;
                s.Send(3, 92, new[] { t.Id, (byte)(seat + 1) });    // WP_WPServerFindSeatRes{byRoomID, byRoomStation}
                s.Send(3, 93, tableUsers(s.Account, t.Id));
                t.Send(seat, 47, t.GameData(seat));
            }
        }

        private void leaveTable(Account a)
        {
            Table t = TableOf(a);
            if (t == null)
                return;
            lock (t)
                t.Stop();
            lock (m_tables)
                m_tables.Remove(a.Id);
        }

        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchTable(Session s, byte idMain, byte idSub, BodyReader r)
        {
            Table t = TableOf(s.Account);
            int seat = t == null ? -1 : t.SeatOf(s.Account);
            switch ((idMain, idSub))
            {
                case (3, 120):  // WP_WPServerFindSeatEx{byRequest = EM_CHANGE_SEAT_EX, ...}: a new table, as FindSeat
                    onFindSeat(s);
                    return true;
                case (3, 46):   // WP_WPServe_User_CutGameServer -> _Ret{byRes, byUserNum, listInfo[1024]}
                    s.Send(3, 47, new byte[1026]);
                    return true;
                case (3, 82):   // WPServer_Room_IamReady
                case (25, 1):   // CUpGrade_MY_SetRule from the room master: the stand-in keeps its own rule
                case (25, 2):   // CUpGrade_MY_CallChief{CALLChief{CARDIndex{point, colour}, m_cfType, m_bIsSaute}}
                case (25, 36):  // CUpGrade_MY_UserFillUpCards{Card[8], ...}
                case (25, 4):   // CUpGrade_MY_PlayCards{BITCards}
                case (25, 6):   // CUpGrade_MY_SetTrust{m_bIsTrust}
                    break;
                default:
                    return false;
            }
            if (seat < 0)
            {
                Console.Error.WriteLine("GameServer: ({0},{1}) from a player at no table, ignored", idMain, idSub);
                return true;
            }
            lock (t)
            {
                if (idMain == 3)
                    t.Ready(seat);
                else if (idSub == 2)
                {
                    int point = r.I32(), color = r.I32();
                    t.Call(seat, Cards.Make(point, color), r.I32());
                }
                else if (idSub == 36)
                {
                    List<int> cards = new List<int>();
                    for (int i = 0; i < Table.BottomSize; i++)
                        cards.Add(Cards.FromByte(r.U8()));
                    t.Bury(seat, cards);
                }
                else if (idSub == 4)
                    t.Play(seat, Cards.ReadBits(r));
                else if (idSub == 6)
                    t.SetTrust(seat, r.U8() != 0);
            }
            return true;
        }
    }
}
