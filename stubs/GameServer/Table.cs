// Stand-in for the game's servers: one table of four seats and its hands of Upgrade. The player
// sits with three seats the stand-in plays itself (legal plays, nothing clever); it deals two decks, takes calls, the
// bury and the plays, judges each trick and scores the hand. Game messages are idMain 25 (UpgradeMsgs), seats 0-based.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace GameServer
{
    public class Table
    {
        // emGameStateUG (Eldeto/src/Eldeto/Upgrade/emGameStateUG.cs)
        public const int GsSetRule = 0, GsCallChief = 3, GsFillUpCard = 4, GsPlayCard = 5, GsRoundClearing = 6, GsEnd = 7;
        // emPLAYCARDRes (emPLAYCARDRes.cs)
        public const int PrOk = 0, PrNum = 2, PrErr = 3, PrDis = 4;
        // emCHIEFType (emCHIEFType.cs): 1..4 a single and 5..8 a pair of the level card in emCOLORType order, 9/10 a joker pair
        public const int CfPair = 5, CfJaPair = 9, CfJbPair = 10;
        public const int HandSize = 25, BottomSize = 8;

        /// <summary>A seat: a player on a connection, or one the stand-in plays.</summary>
        public class Seat
        {
            public Session Session;     // null while its player is away
            public Account Account;     // null for a seat the stand-in plays
            public bool Ready, Trust;
            public List<int> Hand = new List<int>();

            public bool PlayedByServer { get { return Account == null || Trust; } }
        }

        public readonly Room Room;
        public readonly byte Id;
        private readonly Server m_server;
        public readonly Seat[] Seats = new Seat[4];
        private readonly Random m_random;
        private readonly double m_pace;         // scales every pause (1 = as the client's animations need)
        private static int s_handSerial;

        private int m_state = GsSetRule;
        private readonly int[] m_levels = new int[2];   // each team's level (point index); team = seat % 2
        private int m_banker = -1, m_rounds, m_generation;
        private int m_caller = -1, m_callType, m_callCard;
        private Rules m_rules = new Rules(0, Cards.Joker);
        private List<int> m_bottom = new List<int>();
        private List<int>[] m_trick = new List<int>[4], m_lastTrick = new List<int>[4];
        private int m_leader, m_turn, m_max, m_plays, m_points;

        public Table(Server server, Room room, byte id)
        {
            m_server = server;
            Room = room;
            Id = id;
            m_random = server.DealSeed.HasValue ? new Random(server.DealSeed.Value) : new Random();
            m_pace = server.TablePace;
            for (int i = 0; i < 4; i++)
                Seats[i] = new Seat();
        }

        public int SeatOf(Account a) { return Array.FindIndex(Seats, s => s.Account == a); }
        public bool Playing { get { return m_state != GsSetRule && m_state != GsEnd; } }

        #region sending
        private static void send(Session s, byte idMain, byte idSub, byte[] body)
        {
            try { s?.Send(idMain, idSub, body); }
            catch (Exception e) { Server.Log("table: send failed: {0}", e.Message); }
        }

        public void Send(int seat, byte idSub, byte[] body) { send(Seats[seat].Session, 25, idSub, body); }

        public void Broadcast(byte idMain, byte idSub, byte[] body)
        {
            foreach (Seat s in Seats)
                send(s.Session, idMain, idSub, body);
        }

        private void forEachPlayer(Action<int> act)
        {
            for (int i = 0; i < 4; i++)
                if (Seats[i].Session != null)
                    act(i);
        }

        /// <summary>Runs act under the table's lock after the paced pause, unless a newer hand or a leave came between.</summary>
        private void later(double seconds, Action act)
        {
            int generation = m_generation;
            Task.Delay(TimeSpan.FromSeconds(seconds * m_pace)).ContinueWith(_ =>
            {
                lock (this)
                    if (generation == m_generation)
                        act();
            });
        }

        private static byte[] cardBytes(List<int> cards, int n)
        {
            byte[] b = new byte[n];
            for (int i = 0; i < n && i < cards.Count; i++)
                b[i] = Cards.ToByte(cards[i]);
            return b;
        }
        #endregion

        #region ready and deal
        /// <summary>WPServer_Room_IamReady: the seat is ready (3,83 to all); the seats the stand-in plays follow; all four begin the hand.</summary>
        public void Ready(int seat)
        {
            if (Playing)
                return;
            for (int i = 0; i < 4; i++)
            {
                int s = (seat + i) % 4;
                if (!Seats[s].Ready && (s == seat || Seats[s].Account == null))
                {
                    Seats[s].Ready = true;
                    Broadcast(3, 83, new[] { (byte)(s + 1) });     // WPServer_HALL_UserReady{userStation}
                }
            }
            if (Seats.All(s => s.Ready))
                begin();
        }

        private void begin()
        {
            m_generation++;
            m_state = GsCallChief;
            m_caller = -1;
            m_points = 0;
            int level = m_banker < 0 ? 0 : m_levels[m_banker % 2];
            m_rules = new Rules(level, Cards.Joker);
            int master = Array.FindIndex(Seats, s => s.Account != null);
            // CUpGrade_MY_SetRule{GAMERule{m_Status = rsNoRule, m_byroomMaster, m_iBaseScore, m_byMatchState, m_iBaseTime, m_EndPoint}, m_Reason}
            Broadcast(25, 1, Body.Make(w => { w.Write(0); w.Write((byte)(master + 1)); w.Write(1); w.Write((byte)0); w.Write((byte)1); w.Write((byte)Cards.Ace); w.Write(0); }));

            List<int> deck = Cards.Decks().OrderBy(c => m_random.Next()).ToList();
            for (int i = 0; i < 4; i++)
            {
                Seats[i].Ready = Seats[i].Trust = false;    // trust ends with the hand before
                Seats[i].Hand = deck.GetRange(i * HandSize, HandSize);
            }
            m_bottom = deck.GetRange(4 * HandSize, BottomSize);
            // CUpGrade_MY_GameBegin{Card[25] m_MyHandCards, m_GameState}
            forEachPlayer(i => Send(i, 32, Body.Make(w => { w.Write(cardBytes(Seats[i].Hand, HandSize)); w.Write(GsCallChief); })));

            // a seat the stand-in plays calls with a level card after a while, if nobody has; the call ends with the deal
            double dealSeconds = HandSize * 0.5;
            for (int i = 0; i < 4; i++)
            {
                int seat = i;
                int card = Seats[i].Hand.FirstOrDefault(c => Cards.Point(c) == level && Cards.Color(c) != Cards.Joker, -1);
                if (Seats[i].PlayedByServer && card >= 0)
                    later(dealSeconds * 0.6 + i, () => { if (m_caller < 0) Call(seat, card, 1 + Cards.Color(card)); });
            }
            later(dealSeconds + 10, dealEnd);
        }
        #endregion

        #region call and bury
        /// <summary>CUpGrade_MY_CallChief: a single or a pair of the level card, or a joker pair, stronger than the call so far.</summary>
        public void Call(int seat, int card, int type)
        {
            int strength = type >= CfJaPair ? type - 6 : type >= CfPair ? 2 : 1;
            int have = Seats[seat].Hand.Count(c => c == card);
            int before = m_caller < 0 ? 0 : m_callType >= CfJaPair ? m_callType - 6 : m_callType >= CfPair ? 2 : 1;
            bool fits = type >= CfJaPair ? card == Cards.Make(type == CfJaPair ? Cards.SmallJoker : Cards.BigJoker, Cards.Joker) && have == 2
                : Cards.Point(card) == m_rules.Level && Cards.Color(card) != Cards.Joker && have >= strength;
            if (m_state != GsCallChief || !fits || strength <= before)
                return;
            m_caller = seat;
            m_callType = type;
            m_callCard = card;
            m_rules = new Rules(m_rules.Level, Cards.Color(card));
            // CUpGrade_MY_UserCallCheif{CALLChief{CARDIndex, m_cfType, m_bIsSaute}, m_byUser, m_GameState, m_byBanker, m_byNewCardTurn, m_byNewFirstPlayer, m_byNewMaxPlayer}
            Broadcast(25, 34, Body.Make(w =>
            {
                w.Write(Cards.Point(card)); w.Write(Cards.Color(card)); w.Write(type); w.Write((byte)0);
                w.Write((byte)seat); w.Write(GsCallChief); w.Write((byte)Math.Max(0, m_banker)); w.Write((byte)0); w.Write((byte)0); w.Write((byte)0);
            }));
        }

        private void dealEnd()
        {
            if (m_banker < 0)
                m_banker = Math.Max(0, m_caller);    // the first hand's banker is the caller
            m_state = GsFillUpCard;
            Seats[m_banker].Hand.AddRange(m_bottom);
            // CUpGrade_MY_DealEnd{m_byRandUser, m_ChiefColor, Card[8] (the bottom, to the banker only), m_byBanker, m_bHaveCard}
            forEachPlayer(i => Send(i, 48, Body.Make(w =>
            {
                w.Write((byte)0); w.Write(m_rules.Trump); w.Write(cardBytes(i == m_banker ? m_bottom : new List<int>(), BottomSize));
                w.Write((byte)m_banker); w.Write((byte)(i == m_banker ? 1 : 0));
            })));
            if (Seats[m_banker].PlayedByServer)
                later(3, () => Bury(m_banker, autoBury()));
        }

        private List<int> autoBury()
        {
            return Seats[m_banker].Hand.OrderBy(m_rules.IsTrump).ThenBy(m_rules.Rank).Take(BottomSize).ToList();
        }

        /// <summary>CUpGrade_MY_UserFillUpCards from the banker: 8 cards of its hand go to the bottom; the banker leads.</summary>
        public void Bury(int seat, List<int> cards)
        {
            if (m_state != GsFillUpCard || seat != m_banker || cards.Count != BottomSize || !Cards.Holds(Seats[seat].Hand, cards))
                return;
            cards.ForEach(c => Seats[seat].Hand.Remove(c));
            m_bottom = cards;
            m_state = GsPlayCard;
            m_leader = m_turn = m_max = seat;
            m_plays = 0;
            // CUpGrade_MY_UserFillUpCards{Card[8], m_byUser, m_GameState, m_byNewCardTurn, m_byNewFirstPlayer, m_byNewMaxPlayer, m_bHaveCard}
            Broadcast(25, 36, Body.Make(w =>
            {
                w.Write(cardBytes(cards, BottomSize)); w.Write((byte)seat); w.Write(GsPlayCard);
                w.Write((byte)seat); w.Write((byte)seat); w.Write((byte)seat); w.Write((byte)0);
            }));
            next();
        }
        #endregion

        #region play
        /// <summary>CUpGrade_MY_PlayCards: a legal play goes to all (25,37); an illegal one comes back to its seat with its result.</summary>
        public void Play(int seat, List<int> cards)
        {
            if (m_state != GsPlayCard)
                return;
            int? error = seat != m_turn || cards.Count == 0 || !Cards.Holds(Seats[seat].Hand, cards) ? PrErr
                : m_plays == 0 ? (cards.Select(m_rules.Suit).Distinct().Count() == 1 ? (int?)null : PrErr)
                : m_rules.FollowError(Seats[seat].Hand, cards, m_trick[m_leader]);
            if (error.HasValue)
            {
                send(Seats[seat].Session, 25, 37, playCards(new List<int>(), seat, error.Value));
                return;
            }
            cards.ForEach(c => Seats[seat].Hand.Remove(c));
            m_trick[seat] = cards;
            if (m_plays > 0 && m_rules.Beats(cards, m_trick[m_max], m_trick[m_leader]))
                m_max = seat;
            m_plays++;
            m_turn = m_plays == 4 ? m_max : (seat + 1) % 4;
            Broadcast(25, 37, playCards(cards, seat, PrOk));
            if (m_plays == 4)
                later(1.5, endTrick);
            else
                next();
        }

        /// <summary>CUpGrade_MY_UserPlayCards{BITCards played, BITCards m_PlayedBatchLittleCards, m_byUser, m_byPunshNums, m_Result, m_byNewCardTurn, m_GameState, m_byNewFirstPlayer, m_byNewMaxPlayer}</summary>
        private byte[] playCards(List<int> cards, int seat, int result)
        {
            return Body.Make(w =>
            {
                w.WriteBits(cards); w.WriteBits(null); w.Write((byte)seat); w.Write((byte)0); w.Write(result);
                w.Write((byte)m_turn); w.Write(m_state); w.Write((byte)m_leader); w.Write((byte)m_max);
            });
        }

        /// <summary>The stand-in plays the seat whose turn it is when it plays that seat.</summary>
        private void next()
        {
            int seat = m_turn;
            if (m_state == GsPlayCard && Seats[seat].PlayedByServer)
                later(0.8, () =>
                {
                    if (m_state == GsPlayCard && m_turn == seat && Seats[seat].PlayedByServer)
                        Play(seat, m_plays == 0 ? m_rules.Lead(Seats[seat].Hand) : m_rules.Follow(Seats[seat].Hand, m_trick[m_leader]));
                });
        }

        private void endTrick()
        {
            List<int> all = m_trick.SelectMany(t => t).ToList();
            if (m_max % 2 != m_banker % 2)
                m_points += Cards.Points(all);
            Broadcast(25, 56, new byte[0]);     // clears the table; the next leader is the trick's winner
            List<int> lead = m_trick[m_leader];
            m_lastTrick = m_trick;
            m_trick = new List<int>[4];
            m_leader = m_turn = m_max;
            m_plays = 0;
            if (Seats[0].Hand.Count == 0)
                endHand(lead);
            else
                next();
        }
        #endregion

        #region trust
        /// <summary>CUpGrade_MY_SetTrust: the stand-in plays (or stops playing) for the seat; 25,53 to all.</summary>
        public void SetTrust(int seat, bool on)
        {
            Seats[seat].Trust = on;
            // CUpGrade_MY_UserTrust{m_bIsTrust, m_byuser}
            Broadcast(25, 53, new[] { (byte)(on ? 1 : 0), (byte)seat });
            if (on && m_state == GsFillUpCard && seat == m_banker)
                later(1, () => Bury(m_banker, autoBury()));
            else if (on && seat == m_turn)
                next();
        }
        #endregion

        #region hand end
        private void endHand(List<int> lastLead)
        {
            int dig = 0;
            if (m_max % 2 != m_banker % 2)
                dig = Cards.Points(m_bottom) * (2 << Rules.Pairs(lastLead).Count);
            m_points += dig;
            int bankers = m_banker % 2, winners, up, nextBanker;
            if (m_points < 80)
            {
                winners = bankers;
                up = m_points == 0 ? 3 : m_points < 40 ? 2 : 1;
                nextBanker = (m_banker + 2) % 4;
            }
            else
            {
                winners = 1 - bankers;
                up = (m_points - 80) / 40;
                nextBanker = (m_banker + 1) % 4;
            }
            m_levels[winners] = Math.Min(Cards.Ace, m_levels[winners] + up);
            int result = Math.Max(1, up);   // each seat's share: the levels won, and at least 1 for the side that won
            int[] shares = new int[8];
            for (int i = 0; i < 4; i++)
                shares[i] = i % 2 == winners ? result : -result;
            m_rounds++;
            m_state = GsRoundClearing;
            // CUpGrade_MY_PlayCardEnd{BITCards[4] (the last trick), m_GameState, m_NewFirstPlayer, m_NewMaxPlayer}
            Broadcast(25, 55, Body.Make(w =>
            {
                foreach (List<int> t in m_lastTrick) w.WriteBits(t);
                w.Write(GsRoundClearing); w.Write((byte)m_leader); w.Write((byte)m_max);
            }));
            // CUpGrade_MY_GameEnd20{CARDIndex m_ChiefIndex (next level), m_VicePoint, m_byBanker (next banker), m_nTotalScore, m_nDigScore,
            // m_bIsGameing, m_byroundNums, m_idb, Card[8] bottom, int[8] m_iUpgradeScore, ROOM_ScoreMoney}
            int serial = ++s_handSerial;
            Broadcast(25, 57, Body.Make(w =>
            {
                w.Write(m_levels[nextBanker % 2]); w.Write(Cards.Joker); w.Write(m_levels[1 - nextBanker % 2]); w.Write((byte)nextBanker);
                w.Write((short)m_points); w.Write((short)dig); w.Write((byte)0); w.Write((byte)m_rounds); w.Write(serial);
                w.Write(cardBytes(m_bottom, BottomSize));
                foreach (int share in shares) w.Write(share);
                // ROOM_ScoreMoney{UserNum, roomStations[8], _res[3], iScore[8], iMoney[8], zsUseProp[8], iTax, iBonus, IsRecalcuted, iMaxTotalMoney}
                w.Write((byte)4); w.Write(new byte[] { 1, 2, 3, 4, 0, 0, 0, 0 }); w.WriteZeros(3);
                foreach (int share in shares) w.Write(share);
                w.WriteZeros(32 + 8 + 16);
            }));
            for (int i = 0; i < 4; i++)
                if (Seats[i].Account != null)
                {
                    m_server.HandPlayed(Seats[i].Account, shares[i]);
                    send(Seats[i].Session, 3, 80, Server.Coins(Seats[i].Account));
                }
            m_banker = nextBanker;
            m_state = GsEnd;
            later(5, () =>
            {
                m_state = GsSetRule;
                Broadcast(3, 85, new[] { Id });    // WPServer_HALL_GameEnd{roomID}
            });
        }
        #endregion

        /// <summary>CUpGrade_MY_GameData (gtCutUserComeIn) for a player coming back: the hand as it stands, from the seat's side.</summary>
        public byte[] GameData(int seat)
        {
            int state = Playing ? m_state : GsEnd;
            return Body.Make(w =>
            {
                w.Write(1);     // emGAMEDataType.gtCutUserComeIn
                w.Write(1); w.Write((byte)(seat + 1)); w.Write(1); w.Write((byte)0); w.Write((byte)1); w.Write((byte)Cards.Ace);
                w.Write(cardBytes(m_bottom, BottomSize));
                w.WriteBits(Seats[seat].Hand);
                foreach (List<int> t in m_trick) w.WriteBits(t);
                w.WriteZeros(52);   // GUICards m_ocScoreCards
                w.Write((byte)(m_caller < 0 ? 255 : m_caller)); w.Write((byte)(m_caller < 0 ? 0 : m_callType >= CfPair ? 2 : 1));
                w.Write(m_rules.Level); w.Write(m_rules.Trump); w.Write(m_levels[1 - Math.Max(0, m_banker) % 2]);
                w.Write((byte)Math.Max(0, m_banker)); w.Write((byte)m_leader); w.Write((byte)m_max); w.Write((byte)m_turn);
                w.Write((short)m_points); w.Write((short)0); w.Write(state); w.Write(state);
                w.Write((byte)0); w.Write((byte)1); w.Write((byte)m_rounds);
                foreach (Seat s in Seats) w.Write((byte)(s.Trust ? 1 : 0));
                w.Write((byte)Math.Max(0, m_banker)); w.WriteZeros(4);
                w.Write(Cards.Point(m_callCard)); w.Write(Cards.Color(m_callCard)); w.Write(m_caller < 0 ? 0 : m_callType); w.Write((byte)0);
                w.WriteZeros(4); w.Write((byte)Seats[seat].Hand.Count); w.WriteZeros(32);
            });
        }

        /// <summary>The player leaves: the hand, if any, stops.</summary>
        public void Stop()
        {
            m_generation++;
            m_state = GsSetRule;
        }
    }
}
