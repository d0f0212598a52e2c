// Stand-in for the game's servers: the plain rules of one hand of Upgrade that the stand-in table judges by:
// trump, following suit, pairs and tractors, who wins a trick; and the moves it makes for the seats it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>The rules of one hand: the level (point index) and the trump colour (4: no trump suit).</summary>
    public class Rules
    {
        public readonly int Level;
        public readonly int Trump;

        public Rules(int level, int trump)
        {
            Level = level;
            Trump = trump;
        }

        public bool IsTrump(int card)
        {
            return Cards.Color(card) == Cards.Joker || Cards.Point(card) == Level || Cards.Color(card) == Trump;
        }

        /// <summary>The suit a card follows: its colour, or 4 for all trumps.</summary>
        public int Suit(int card) { return IsTrump(card) ? Cards.Joker : Cards.Color(card); }

        /// <summary>The card's place in its suit, without gaps: plain ranks (the level skipped), then the other level
        /// cards, the trump colour's level cards, small joker, big joker.</summary>
        public int Rank(int card)
        {
            int p = Cards.Point(card);
            if (p >= Cards.SmallJoker)
                return p + 1;
            if (p == Level)
                return Cards.Color(card) == Trump ? 13 : 12;
            return p > Level ? p - 1 : p;
        }

        public List<int> Sorted(IEnumerable<int> cards)
        {
            return cards.OrderBy(c => Suit(c)).ThenBy(Rank).ThenBy(Cards.Color).ToList();
        }

        /// <summary>The pairs (two equal cards) among the cards, one card of each.</summary>
        public static List<int> Pairs(IEnumerable<int> cards)
        {
            return cards.GroupBy(c => c).Where(g => g.Count() >= 2).Select(g => g.Key).ToList();
        }

        /// <summary>True for two or more pairs of one suit whose ranks follow each other, and nothing else.</summary>
        public bool IsTractor(List<int> cards)
        {
            if (cards.Count < 4 || cards.Count % 2 != 0 || cards.Select(Suit).Distinct().Count() != 1)
                return false;
            List<int> pairs = Pairs(cards);
            if (pairs.Count * 2 != cards.Count || cards.GroupBy(c => c).Any(g => g.Count() != 2))
                return false;
            List<int> ranks = pairs.Select(Rank).OrderBy(r => r).ToList();
            for (int i = 1; i < ranks.Count; i++)
                if (ranks[i] != ranks[i - 1] + 1)
                    return false;
            return true;
        }

        /// <summary>The shape a play is compared by: single, pair, tractor of n pairs, or a throw (any other).</summary>
        public string Shape(List<int> cards)
        {
            if (cards.Count == 1)
                return "single";
            if (cards.Count == 2 && cards[0] == cards[1])
                return "pair";
            return IsTractor(cards) ? "tractor" + cards.Count : "throw";
        }

        /// <summary>True when a follower's play beats the best play so far of the trick led by lead.</summary>
        public bool Beats(List<int> play, List<int> best, List<int> lead)
        {
            string shape = Shape(lead);
            if (play.Select(Suit).Distinct().Count() != 1 || shape == "throw" || Shape(play) != shape)
                return false;
            int suit = Suit(play[0]), leadSuit = Suit(lead[0]), bestSuit = Suit(best[0]);
            if (suit != leadSuit && suit != Cards.Joker)
                return false;
            if (suit != bestSuit)
                return suit == Cards.Joker;
            return play.Max(Rank) > best.Max(Rank);
        }

        /// <summary>The follower's play against the lead: null when legal, else prNum or prDis (emPLAYCARDRes).</summary>
        public int? FollowError(List<int> hand, List<int> play, List<int> lead)
        {
            if (play.Count != lead.Count)
                return Table.PrNum;
            int suit = Suit(lead[0]);
            List<int> held = hand.Where(c => Suit(c) == suit).ToList();
            List<int> played = play.Where(c => Suit(c) == suit).ToList();
            if (played.Count < Math.Min(play.Count, held.Count))
                return Table.PrDis;
            int need = Math.Min(Pairs(lead).Count, Math.Min(Pairs(held).Count, Math.Min(play.Count, held.Count) / 2));
            if (Pairs(played).Count < need)
                return Table.PrDis;
            return null;
        }

        /// <summary>A legal follow, nothing clever: the lowest pairs the lead asks for, the lowest cards of its suit,
        /// then the lowest other cards.</summary>
        public List<int> Follow(List<int> hand, List<int> lead)
        {
            int suit = Suit(lead[0]);
            List<int> held = Sorted(hand.Where(c => Suit(c) == suit));
            List<int> play = new List<int>();
            foreach (int pair in Pairs(held).Take(Pairs(lead).Count))
                if (play.Count + 2 <= lead.Count)
                    play.AddRange(new[] { pair, pair });
            List<int> rest = new List<int>(hand);
            play.ForEach(c => rest.Remove(c));
            IEnumerable<int> fill = Sorted(rest.Where(c => Suit(c) == suit)).Concat(rest.Where(c => Suit(c) != suit).OrderBy(c => IsTrump(c)).ThenBy(Rank));
            play.AddRange(fill.Take(lead.Count - play.Count));
            return play;
        }

        /// <summary>A lead, nothing clever: the highest plain pair, else the highest plain card, else the lowest trump.</summary>
        public List<int> Lead(List<int> hand)
        {
            List<int> plain = hand.Where(c => !IsTrump(c)).OrderByDescending(Rank).ToList();
            List<int> pairs = Pairs(plain);
            if (pairs.Count > 0)
                return new List<int> { pairs[0], pairs[0] };
            return new List<int> { plain.Count > 0 ? plain[0] : Sorted(hand)[0] };
        }
    }
}
