/*
 * Names, loads, sorts and positions card objects. A card's suit and point live only in its object
 * name, "suit_point", which GetPokerNumber and GetPokerType parse back out. The comparers turn a
 * suit and point into a sort key that depends on the shared Playing.currentLevel and
 * Playing.mainColor, so a sort must run after both are set for the hand. Layout and tween calls
 * pass straight through to CardHelper.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 牌的创建、命名、排序与摆放
/// 牌对象名为 "花色_点数"(如 heart_5, other_16), 复制出的牌名后带 "(Clone)"
/// 排序: 大王、小王、级牌(主花色的在前)、主花色, 然后按黑桃、红桃、梅花、方块, 各花色内从大到小
/// </summary>
public class CardManager
{
    // 牌的预设: Prefabs/poker/花色_点数
    private const string CARD_PREFAB_PATH = "Prefabs/poker/";

    /// <summary>
    /// Builds the name that both the prefab path and the parsers use; for example, ("heart", 5)
    /// gives "heart_5".
    /// </summary>
    public static string GetCardName(string type, int point)
    {
        return type + "_" + point;
    }

    public static GameObject CreateCard(string type, int point)
    {
        // Returns the loaded prefab asset itself, not an instance in the scene, or null when no
        // prefab exists at that path.
        return Resources.Load(CARD_PREFAB_PATH + GetCardName(type, point), typeof(GameObject)) as GameObject;
    }

    // 牌名中的点数: 2..14(A), 15 小王, 16 大王
    public static int GetPokerNumber(string cardName)
    {
        // Example: "other_16(Clone)" becomes "other_16" and yields 16. Text after the last '_'
        // that is not a number yields 0.
        string name = cardName.Replace("(Clone)", "");
        int number;
        return int.TryParse(name.Substring(name.LastIndexOf('_') + 1), out number) ? number : 0;
    }

    // 牌的花色 "spade/heart/club/diamond/other"
    public static string GetPokerType(GameObject card)
    {
        string name = card.name;
        int i = name.IndexOf('_');
        // The suit is the text before the first '_'. A name with no '_', or one that starts with
        // it, is returned whole.
        return i > 0 ? name.Substring(0, i) : name;
    }

    public static Poker.PokerColor GetPokerType(string type)
    {
        switch (type)
        {
            case Poker.PokerType.SPADE: return Poker.PokerColor.SAPDE;
            case Poker.PokerType.HEART: return Poker.PokerColor.HEART;
            case Poker.PokerType.CLUB: return Poker.PokerColor.CLUB;
            case Poker.PokerType.DIAMOND: return Poker.PokerColor.DIAMOND;
            // Any string other than the four suit names, jokers included, maps to OTHER.
            default: return Poker.PokerColor.OTHER;
        }
    }

    public static Poker.PokerColor GetPokerColor(GameObject card)
    {
        return GetPokerType(GetPokerType(card));
    }

    #region 排序与比较
    // 牌在排序中的位置: 主牌(王、级牌、主花色)为 0 组, 各花色 1..4 组; 组*100 + 组内名次(相邻的牌名次差 1, 跳过级牌)
    private static int SortKey(int number, string type)
    {
        // Reads the shared level and main suit on every call, so the same hand sorts differently
        // once either one changes.
        int level = Playing.currentLevel;
        if (number > 14)
            return 16 - number;                         // 大王 0, 小王 1
        if (number == level)
        {
            if (type == Playing.mainColor || Playing.mainColor == Poker.PokerType.OTHER)
                return 2;                               // 主花色的级牌(无主时所有级牌)
            return 3;                                   // 副花色的级牌
        }
        // Example with level 5 and hearts as main: heart 6 has rank 8 and key 12. Heart 4 has rank
        // 10, lowered to 9, and key 13. The two keys are adjacent because the level 5s have been
        // lifted out.
        int rank = 14 - number;                         // A 0, K 1, ..., 2 12
        if (number < level)
            rank--;                                     // 跳过级牌, 使级牌两边的点数相邻
        if (type == Playing.mainColor)
            return 4 + rank;                            // 主花色紧接副花色的级牌: A 与级牌相邻
        // Each off suit gets its own block of 100, taken from the suit's PokerColor position plus
        // one, and ranks 0..12 run inside that block.
        return ((int)GetPokerType(type) + 1) * 100 + rank;
    }

    // 0: 同一张牌; ±1: 排序中相邻; ±50: 不相邻 (从不为 ±12). 负数表示 a 排在 b 前
    private static int Compare(int numberA, string typeA, int numberB, string typeB)
    {
        if (numberA == numberB && typeA == typeB)
            return 0;
        int diff = SortKey(numberA, typeA) - SortKey(numberB, typeB);
        // Only level cards can tie on key: two off-suit level cards both score 3, and with no main
        // suit every level card scores 2. Suit order then breaks the tie.
        if (diff == 0)                                  // 同名次的不同花色级牌
            diff = (int)GetPokerType(typeA) - (int)GetPokerType(typeB);
        // Returns -1 or 1 only when the keys differ by exactly one; otherwise it returns the sign
        // scaled to 50, so a tie broken by suit is always ±50. Example with level 5 and hearts as
        // main: heart 6 against heart 4 gives -1, while heart A (key 4) against heart 6 (key 12)
        // gives -50.
        return Mathf.Abs(diff) == 1 && SortKey(numberA, typeA) != SortKey(numberB, typeB) ? diff : diff * 50 / Mathf.Abs(diff);
    }

    public static int PokerColorComparer(GameObject a, GameObject b)
    {
        return Compare(GetPokerNumber(a.name), GetPokerType(a), GetPokerNumber(b.name), GetPokerType(b));
    }

    public static int PokerColorComparer2(Poker a, Poker b)
    {
        return Compare(a.Number, a.Type, b.Number, b.Type);
    }

    public static void SortColorPokers(List<GameObject> list)
    {
        // List.Sort calls the comparer directly, and a negative result puts the first card
        // earlier.
        list.Sort(PokerColorComparer);
    }

    public static void SortColorPokers2(List<Poker> list)
    {
        list.Sort(PokerColorComparer2);
    }
    #endregion

    #region 摆放
    public static void ArrangeCards(List<GameObject> cardList, Vector3 descPosition, float spaceWidth)
    {
        // This overload passes null for moveCards.
        CardHelper.ArrangeCards(cardList, descPosition, spaceWidth, null);
    }

    public static void ArrangeCards(List<GameObject> cardList, Vector3 descPosition, float spaceWidth, List<GameObject> moveCards)
    {
        CardHelper.ArrangeCards(cardList, descPosition, spaceWidth, moveCards);
    }

    // 把中间的牌放到 position, offset 为向左的偏移(偶数张时中间两张各偏半个间距)
    public static void SetOriginPosition(GameObject card, Vector3 position, float offset = 0)
    {
        // Only x is shifted left by offset; y and z are copied from position unchanged.
        card.transform.localPosition = new Vector3(position.x - offset, position.y, position.z);
    }

    public static void addMoveTween(GameObject gameObj, float tox, float toy, float durating)
    {
        // Uses the Once tween style by default.
        CardHelper.addMoveTween(gameObj, tox, toy, durating, UITweener.Style.Once);
    }

    public static void addMoveTween(GameObject gameObj, float tox, float toy, float durating, UITweener.Style type)
    {
        CardHelper.addMoveTween(gameObj, tox, toy, durating, type);
    }
    #endregion

    #region 显示名
    // 级别的文字, 也是级别图片名: 2..10, J, Q, K, A
    public static string GetPokerName(int number)
    {
        // Example: 11 gives "J" and 10 gives "10". Any value outside 11..14 is printed as a plain
        // number.
        switch (number)
        {
            case 11: return "J";
            case 12: return "Q";
            case 13: return "K";
            case 14: return "A";
            default: return number.ToString();
        }
    }

    // 主牌提示的图片名: 同牌面(花色_点数), 无主为 "nt"
    public static string GetSpriteName(string type, int value)
    {
        // A no-trump call with a normal point gives "nt". Any real suit, or the joker points 15
        // and 16, gives the card name, such as "spade_10" or "other_16".
        if (type == Poker.PokerType.OTHER && value <= 14)
            return "nt";
        return GetCardName(type, value);
    }
    #endregion
}
