/*
 * Picks the cards to suggest for the player's next play from the hand, given as a list of card
 * GameObjects, and the suit led. Every public method starts with getColorFilterList, which keeps
 * the cards of the led suit and, when that suit is mainColor, also the cards whose number equals
 * the current level or exceeds 14; the code expects those cards at the front of srcList. The
 * single, pair, connected-pair and throw tips then work on the filtered list by position. Pairs
 * are found as neighbouring cards that CardManager.PokerColorComparer rates equal, so the hand
 * must be ordered with equal cards next to each other.
 */
using UnityEngine;
using System.Collections.Generic;
public class TipManager {
    public TipManager()
    {
	}

    /// <summary>
    /// 根据花色拿到出牌提示
    /// </summary>
    /// <param name="srcList"></param>
    /// <param name="color"></param>
    /// <param name="mainColor"></param>
    /// <param name="currLevel"></param>
    /// <param name="maxPlayer"></param>
    /// <param name="maxValue"></param>
    /// <returns></returns>
    /// 
    public static GameObject getOneCardTip(List<GameObject> srcList, string color, string mainColor, int currLevel, int maxPlayer, int maxValue)
    {
        // A card is suggested only when exactly one candidate remains; with none or several the
        // result is null.
        List<GameObject> filterList = getColorFilterList(srcList, color, mainColor, currLevel);

        if (filterList != null && filterList.Count == 1)
        {
            return filterList[0];
        }
        return null;
    }

    /// <summary>
    /// 获取一对牌的提示
    /// </summary>
    /// <param name="srcList"></param>
    /// <param name="color"></param>
    /// <param name="mainColor"></param>
    /// <param name="currLevel"></param>
    /// <param name="flag">0:最小的一对 1:最大的一对</param>
    /// <returns></returns>
    public static List<GameObject> getDoubleCardsTip(List<GameObject> srcList, string color, string mainColor, int currLevel, int flag)
    {
        List<GameObject> filterList = getColorFilterList(srcList, color, mainColor, currLevel);

        // Two or fewer candidates are returned as they are, whether or not they form a pair; with
        // none, the result is an empty list rather than null.
        if (filterList != null && filterList.Count <= 2)
        {
            return filterList;
        }

        List<GameObject> pairList = getAllPairs(filterList);

        if (pairList.Count >= 2)
        {
            // pairList holds pair members in hand order: flag 0 takes the last pair and any other
            // value the first; for example, [A,A,K,K] with flag 0 gives K,K.
            return pairList.GetRange(flag == 0 ? pairList.Count - 2 : 0, 2);
        }
       
        return null;
    }

    /// <summary>
    /// 获取连对牌的提示
    /// </summary>
    /// <param name="srcList"></param>
    /// <param name="color"></param>
    /// <param name="mainColor"></param>
    /// <param name="currLevel"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static List<GameObject> getContinuousPairsCardsTip(List<GameObject> srcList, string color, string mainColor, int currLevel, int count)
    {
        // count is a number of cards, so it must be even and at least 4, which is two pairs.
        if (count < 4 || count % 2 == 1)
        {
            return null;
        }

        List<GameObject> filterList = getColorFilterList(srcList, color, mainColor, currLevel);

        if (filterList == null || filterList.Count == 0)
        {
            return null;
        }

        List<GameObject> resList = new List<GameObject>();
        // With more candidates than needed, all pairs are taken first and removed from filterList;
        // for example, with count 4 and one pair found, restCount is 2 and the last two non-pair
        // cards fill the gap.
        if (filterList.Count > count)
        {
            resList.AddRange(getAllPairs(filterList));

            foreach (GameObject obj in resList)
            {
                filterList.Remove(obj);
            }

            int restCount = count - resList.Count;

            if (restCount < 0)
            {
                // When the pairs alone exceed count, getContinuousPairs chooses a connected run
                // among them instead.
                return getContinuousPairs(resList, count);
            }
            resList.AddRange(filterList.GetRange(filterList.Count - restCount, restCount));
        }
        else
        {
            // With count or fewer candidates, every candidate is suggested.
            resList.AddRange(filterList);
        }

        return resList;
    }

    /// <summary>
    /// 甩牌
    /// </summary>
    /// <param name="srcList"></param>
    /// <param name="color"></param>
    /// <param name="mainColor"></param>
    /// <param name="currLevel"></param>
    /// <param name="pokers"></param>
    /// <returns></returns>
    public static List<GameObject> getThrowCardsTip(List<GameObject> srcList, string color, string mainColor, int currLevel, List<Poker> pokers)
    {
        List<GameObject> filterList = getColorFilterList(srcList, color, mainColor, currLevel);

        if (filterList == null || filterList.Count == 0)
        {
            return null;
        }
        // The caller's pokers list is passed to CardManager.SortColorPokers2 before counting,
        // because getAllPairCount only recognises equal numbers that sit next to each other.
        CardManager.SortColorPokers2(pokers);
        int count = pokers.Count;

        //过滤的牌数量小于等于甩牌的数量 则全部选择
        if (filterList.Count <= count)
        {
            return filterList;
        }

        List<GameObject> resList = new List<GameObject>();

        //甩牌中如果有对子的话，不用管单张的牌 获取甩牌中对子的数量与显示的牌右比较，如果大于则提示
        if (count > 2)
        {
            int pairCount = getAllPairCount(pokers);
            DebugManager.Log("提示------------------找到对子的数量 {0}", pairCount);
            if (pairCount == 1)
            {
                List<GameObject> tmpList = getDoubleCardsTip(filterList, color, mainColor, currLevel, 0);
                if (tmpList != null)
                {
                    resList.AddRange(tmpList);
                }
            }
            else if (pairCount >= 2)
            {
                // pairCount*2 is at least 4 and even here, so getContinuousPairsCardsTip accepts
                // it; for example, two pairs thrown ask for 4 cards.
                resList.AddRange(getContinuousPairsCardsTip(filterList, color, mainColor, currLevel, pairCount * 2));
            }
        }

        return resList;
    }

    /// <summary>
    /// 获取甩牌中对子的数量
    /// </summary>
    /// <param name="pokers"></param>
    /// <returns></returns>
    private static int getAllPairCount(List<Poker> pokers)
    {
        DebugManager.Log("提示------------------获取对子的数量");
        // Neighbouring cards with the same Number count as a pair, and the partner is skipped;
        // three equal cards count as one pair and four as two.
        int count = pokers.Count;
        int pairCount = 0;
        for (int i = 0; i < count; i++)
        {
            Poker currPoker = pokers[i];
            if (i + 1 < count)
            {
                Poker nextPoker = pokers[i + 1];
                if (currPoker.Number == nextPoker.Number)
                {
                    DebugManager.Log("找到对子 {0}", currPoker.Number);
                    pairCount++;
                    i++;
                }
            }
        }

        return pairCount;
    }

    /// <summary>
    /// 获取全部对子
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private static List<GameObject> getAllPairs(List<GameObject> list)
    {
        DebugManager.Log("提示------------------获取所有的对子");
        List<GameObject> pairList = new List<GameObject>();

        // Each match adds both cards and skips the partner, so three equal neighbours give one
        // pair and leave the third card out.
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject currObj = list[i];

            if (i + 1 < count)
            {
                GameObject nextObj = list[i + 1];

                if (0 == CardManager.PokerColorComparer(currObj, nextObj))
                {
                    DebugManager.Log("找到对子 {0}", currObj.name);
                    pairList.Add(currObj);
                    pairList.Add(nextObj);
                    i++;
                }
            }
        }

        return pairList;
    }

    /// <summary>
    /// 获取连对牌
    /// </summary>
    /// <param name="srcList"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    private static List<GameObject> getContinuousPairs(List<GameObject> srcList, int count)
    {
        DebugManager.Log("提示------------------获取相同数量的连对");
        List<GameObject> newList = new List<GameObject>();

        int listCount = srcList.Count;
        // Steps one pair at a time and compares each pair's first card with the next pair's first
        // card, treating a comparer difference of magnitude 1 or 12 as connected.
        for (int i = 0; i < listCount; i += 2)
        {
            GameObject currObj = srcList[i];

            if (i + 2 < listCount)
            {
                GameObject toCheckObj = srcList[i + 2];

                if (Mathf.Abs(CardManager.PokerColorComparer(currObj, toCheckObj)) == 1
                    || Mathf.Abs(CardManager.PokerColorComparer(currObj, toCheckObj)) == 12)
                {
                    DebugManager.Log("找到连对 {0}={1}", currObj.name, toCheckObj.name);
                    // Copies up to four cards from i, which are this pair and the next one,
                    // skipping cards already chosen and stopping once count cards are held.
                    for (int j = i; j < i + 4 && newList.Count < count; j++)
                    {
                        if (j < srcList.Count && !newList.Contains(srcList[j]))
                        {
                            newList.Add(srcList[j]);
                        }
                    }

                    if (newList.Count >= count)
                    {
                        break;
                    }
                }
            }
        }

        // If no connected run fills count, the shortfall is taken from the end of srcList, using
        // any cards not already chosen.
        if (newList.Count < count)
        {
            DebugManager.Log("连对数量不够,继续添加对子");
            int allCount = srcList.Count;
            for (int i = allCount - 1; i >= 0; i--)
            {
                if (!newList.Contains(srcList[i]))
                {
                    newList.Add(srcList[i]);
                    if (newList.Count == count)
                    {
                        break;
                    }
                }
            }
        }

        return newList;
    }

    /// <summary>
    /// 按花色获取集合
    /// </summary>
    /// <param name="srcList"></param>
    /// <param name="color"></param>
    /// <param name="mainColor"></param>
    /// <param name="currLevel"></param>
    /// <returns></returns>
    private static List<GameObject> getColorFilterList(List<GameObject> srcList, string color, string mainColor, int currLevel)
    {
        DebugManager.Log("提示------------------过滤出所有花色为 {0} 的牌", color);
        // When "other" is led, the led suit is treated as mainColor.
        if (("other").Equals(color))
        {
            DebugManager.Log("本次出牌为大小王，{0} 转换为主花色-------{1}", color, mainColor);
            color = mainColor;
        }

        List<GameObject> copyList = new List<GameObject>();

        //找出属于当前等级的最大的牌索引
        int lastIndex = srcList.FindLastIndex(o => CardManager.GetPokerNumber(o.name) == currLevel || CardManager.GetPokerNumber(o.name) > 14);
        DebugManager.Log("lastIndex==== {0}", lastIndex);
        if (lastIndex >= 0)
        {
            copyList.AddRange(srcList.GetRange(lastIndex + 1, srcList.Count - lastIndex - 1));
        }
        else
        {
            copyList.AddRange(srcList);
        }

        //与花色对应的牌列表
        List<GameObject> notSelectList = new List<GameObject>();

        // Cards of other suits are collected first and removed in a second loop, because removing
        // from a List while a foreach enumerates it throws an exception.
        foreach (GameObject obj in copyList)
        {
            if (!color.Equals(CardManager.GetPokerType(obj)))
            {
                notSelectList.Add(obj);
            }
        }
        foreach (GameObject obj in notSelectList)
        {
            copyList.Remove(obj);
        }

        // When mainColor is led, the cards up to lastIndex are put back at the front, in their
        // srcList order.
        if (color.Equals(mainColor) && lastIndex >= 0)
        {
            DebugManager.Log("出的是主花色，选牌要加上大小王和级牌");
            copyList.InsertRange(0, srcList.GetRange(0, lastIndex + 1));
        }

        DebugManager.Log("过滤后可提示的牌数量为 " + copyList.Count);
        return copyList;
    }
}
