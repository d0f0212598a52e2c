// Stand-in for the game's servers: the cards of Upgrade (two decks), their points and their wire encodings. Encodings as the client reads them
// (Eldeto/src/Eldeto/Upgrade/CARDIndex.cs): a card is (point index, colour) with point index 2..K = 0..11, A = 12,
// small joker 13, big joker 14 (emCARDPoint) and colour 0 spade, 1 heart, 2 diamond, 3 club, 4 joker (emCOLORType).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
    public static class Cards
    {
        public const int Joker = 4;     // emCOLORType.clInvalid
        public const int Ace = 12, SmallJoker = 13, BigJoker = 14;

        public static int Make(int point, int color) { return point << 3 | color; }
        public static int Point(int card) { return card >> 3; }
        public static int Color(int card) { return card & 7; }

        /// <summary>Two decks: 104 cards and 4 jokers.</summary>
        public static List<int> Decks()
        {
            List<int> all = new List<int>();
            for (int d = 0; d < 2; d++)
            {
                for (int p = 0; p <= Ace; p++)
                    for (int c = 0; c < 4; c++)
                        all.Add(Make(p, c));
                all.Add(Make(SmallJoker, Joker));
                all.Add(Make(BigJoker, Joker));
            }
            return all;
        }

        /// <summary>Card (1 byte): low nibble the colour, high nibble the point: A = 0, 2..K = 1..12, jokers 0 small, 1 big.</summary>
        public static byte ToByte(int card)
        {
            int p = Point(card);
            int nibble = p == Ace ? 0 : p == SmallJoker ? 0 : p == BigJoker ? 1 : p + 1;
            return (byte)(nibble << 4 | Color(card));
        }

        public static int FromByte(byte b)
        {
            int color = b & 0x0F, nibble = b >> 4;
            if (color == Joker)
                return Make(nibble == 1 ? BigJoker : SmallJoker, Joker);
            return Make(nibble == 0 ? Ace : nibble - 1, color);
        }

        /// <summary>BITCards (14 bytes): a 2-bit count per (point, colour); A in wCards3 bits 0-7, jokers in bits 8-11.</summary>
        public static void WriteBits(this BinaryWriter w, IEnumerable<int> cards)
        {
            int[] d = new int[3];
            int w3 = 0;
            foreach (int card in cards ?? Enumerable.Empty<int>())
            {
                int p = Point(card), c = Color(card);
                if (p < Ace)
                    d[p / 4] += 1 << ((p % 4) * 8 + c * 2);
                else if (p == Ace)
                    w3 += 1 << (c * 2);
                else
                    w3 += 1 << (8 + (p - SmallJoker) * 2);
            }
            w.Write(d[0]);
            w.Write(d[1]);
            w.Write(d[2]);
            w.Write((ushort)w3);
        }

        public static List<int> ReadBits(BodyReader r)
        {
            int[] d = { r.I32(), r.I32(), r.I32() };
            int w3 = r.U16();
            List<int> cards = new List<int>();
            for (int p = 0; p < Ace; p++)
                for (int c = 0; c < 4; c++)
                    for (int n = (d[p / 4] >> ((p % 4) * 8 + c * 2)) & 3; n > 0; n--)
                        cards.Add(Make(p, c));
            for (int c = 0; c < 4; c++)
                for (int n = (w3 >> (c * 2)) & 3; n > 0; n--)
                    cards.Add(Make(Ace, c));
            for (int p = SmallJoker; p <= BigJoker; p++)
                for (int n = (w3 >> (8 + (p - SmallJoker) * 2)) & 3; n > 0; n--)
                    cards.Add(Make(p, Joker));
            return cards;
        }

        /// <summary>5 counts 5, 10 and K count 10.</summary>
        public static int Points(IEnumerable<int> cards)
        {
            return cards.Sum(c => Point(c) == 3 ? 5 : Point(c) == 8 || Point(c) == 11 ? 10 : 0);
        }

        /// <summary>True when the cards hold every card of part (counting doubles).</summary>
        public static bool Holds(List<int> cards, List<int> part)
        {
            List<int> rest = new List<int>(cards);
            return part.All(rest.Remove);
        }
    }
}
