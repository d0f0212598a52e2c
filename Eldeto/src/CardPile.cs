/*
 * Counting and hand-shape checks for cards in the upgrade game. The private counters read suits
 * and numbers through CardManager and compare them against Playing.currentLevel. The public checks
 * work on Poker lists: IsDouble tests for a pair, and IsContinuePairs sorts its input and then
 * walks it to test for consecutive same-suit pairs, relying on HasSameColor.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CardPile
{
    private static Predicate<GameObject> p;

    /// <summary>
    /// Hand shapes the checks below classify: none, single, pair and consecutive pairs.
    /// </summary>
    public enum CardPileType
    {
        NULL,
        SINGLE,
        DOUBLE,
        CONTINUE_DOUBLE
    }

    #region 获取各花色牌数

    /// <summary>
    /// 获取指定花色的张数
    /// </summary>
    static int GetNumByColor(List<GameObject> cards, Poker.PokerColor color)
    {
        // Counts cards of the given suit, leaving out any card whose number equals the current
        // level.
        return cards.FindAll(card => CardManager.GetPokerColor(card) == color && !(Playing.currentLevel == CardManager.GetPokerNumber(card.name))).Count;
    }
    #endregion

    #region 百搭数量
    /// <summary>
    /// 获取大小王与级牌总的个数
    /// </summary>
    static int GetKingAndLevelCards(List<GameObject> cards)
    {
        // Counts cards whose number equals the current level or is above 14.
        return cards.FindAll(card => (CardManager.GetPokerNumber(card.name) == Playing.currentLevel || CardManager.GetPokerNumber(card.name) > 14)).Count;
    }
    #endregion


    #region 判断牌型方法
    /// <summary>
    /// 是否是对
    /// </summary>
    public static bool IsDouble(List<Poker> cards)
    {
        // A pair needs exactly two cards with equal Number and equal Type.
        if (cards.Count == 2 && cards[0].Number == cards[1].Number && cards[0].Type == cards[1].Type)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 	是否是同花色连对
    /// </summary>
    public static bool IsContinuePairs(List<Poker> pokers)
    {
        // Consecutive pairs need an even count of at least four. Two, three or five cards return
        // false here.
        if (pokers == null || pokers.Count < 4 || pokers.Count % 2 != 0)
            return false;

        // Sorts the caller's list in place, so the caller sees the new order after this call.
        CardManager.SortColorPokers2(pokers);
        int pokerCount = pokers.Count;
        // The first two sorted cards must compare equal under PokerColorComparer2, and the whole
        // list must share one suit.
        if (HasSameColor(pokers) && CardManager.PokerColorComparer2(pokers[0], pokers[1]) == 0)
        {
            for (int i = 0; i < pokerCount; i++)
            {
                Poker current = pokers[i];
                // Each card is compared with the card two places ahead, the same position in the
                // next pair. The absolute comparer result must be 1 or 12, or the check fails.
                Int32 next = i + 2;
                if (next < pokerCount)
                {
                    Poker nextp = pokers[next];
                    DebugManager.Log("判断是否是连队的牌--------" + nextp);
                    // 这两句是关键 判断是否是 43 44 的情况
                    if (Mathf.Abs(CardManager.PokerColorComparer2(current, nextp)) != 1)
                    {
                        if (Mathf.Abs(CardManager.PokerColorComparer2(current, nextp)) != 12)
                        {
                            DebugManager.Log("不满足连对条件返回false");
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        else
        {
            DebugManager.Log("判断是否是连对，返回false");
            return false;
        }
    }
    /// <summary>
    /// Expects a non-empty list, since the last element is read first.
    /// </summary>
    public static bool HasSameColor(List<Poker> list)
    {
        // If the last card's number is above 14, the suit check is skipped and the result is true.
        if (list[list.Count - 1].Number > 14)
        {
            DebugManager.LogError("所有的牌都大于A，返回true");
            return true;
        }
        // Every card's suit is compared with the first card's suit; a single mismatch makes the
        // count fall short and returns false.
        Poker.PokerColor last = CardManager.GetPokerType(list[0].Type);
        int count = 0;
        foreach (Poker item in list)
        {
            if (last == CardManager.GetPokerType(item.Type))
                count++;
        }
        if (count == list.Count)
            return true;
        else
            return false;
    }
    #endregion


    }
