/*
 * Static helpers that lay out card GameObjects in a row around a middle card and optionally
 * animate the move. ArrangeCards uses GetCenterIndex and GetCenterCard to pick the anchor card and
 * hands it to CardManager.SetOriginPosition. It then places every other card at a whole multiple
 * of spaceWidth from that anchor. Cards found in moveCards get a TweenPosition through
 * addMoveTween; the rest are moved at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 卡牌排列辅助方法
/// </summary>
public class CardHelper
{
    // 给对象加移动效果
    public static void addMoveTween(GameObject gameObj, float tox, float toy, float durating, UITweener.Style type)
    {
        // Only x and y of the tween target are set, so its z stays at whatever the tweener already
        // held.
        TweenPosition tween = UITweener.Begin<TweenPosition>(gameObj, durating);
        tween.from = gameObj.transform.localPosition;
        tween.style = type;
        tween.duration = durating;
        tween.to.x = tox;
        tween.to.y = toy;
    }

    // 以中间的牌为准排列卡牌，moveCards 中的牌带移动效果
    public static void ArrangeCards(List<GameObject> cardList, Vector3 descPosition, float spaceWidth, List<GameObject> moveCards)
    {
        if (cardList == null || cardList.Count == 0)
            return;

        // The anchor index is computed once here and compared against each card's index in the
        // loop below.
        int centerIndex = GetCenterIndex(cardList.Count);
        GameObject centerCard = GetCenterCard(cardList);
        DebugManager.Log("reset the center card name : " + centerCard.name);
        // With an even count no card sits exactly in the middle, so the anchor is placed with an
        // extra half-space argument. With an odd count it is placed without one.
        if (cardList.Count % 2 == 0)
        {
            CardManager.SetOriginPosition(centerCard, descPosition, spaceWidth / 2f);
        }
        else
        {
            CardManager.SetOriginPosition(centerCard, descPosition);
        }

        foreach (GameObject card in cardList)
        {
            // IndexOf returns the first match, so each card must appear only once in the list to
            // get its own slot.
            int index = cardList.IndexOf(card);
            Vector3 position = card.transform.localPosition;
            position.y = centerCard.transform.localPosition.y;
            if (index != centerIndex)
            {
                // Worked example: 4 cards and spaceWidth 40 give centerIndex 1. With the anchor at
                // x = c, the cards land at c-40, c, c+40 and c+80.
                position.x = centerCard.transform.localPosition.x + spaceWidth * (index - centerIndex);
            }
            // A null moveCards, as passed by the three-argument overload, means every card is
            // placed directly.
            if (moveCards != null && moveCards.Contains(card))
            {
                DebugManager.Log("需要加移动效果的牌：" + card.name);
                addMoveTween(card, position.x, position.y, 0.2f, UITweener.Style.Once);
            }
            else
            {
                card.transform.localPosition = position;
            }
        }
    }

    public static void ArrangeCards(List<GameObject> cardList, Vector3 descPosition, float spaceWidth)
    {
        ArrangeCards(cardList, descPosition, spaceWidth, null);
    }

    // 获取中间的牌
    public static GameObject GetCenterCard(List<GameObject> cards)
    {
        int centerIndex = GetCenterIndex(cards.Count);
        return cards[centerIndex];
    }

    // 获取中间牌的序号
    public static int GetCenterIndex(int count)
    {
        // Lower middle for even counts, exact middle for odd ones. A count of 4 gives 1 and 5
        // gives 2. A count of 0 gives -1, which GetCenterCard would use as an out-of-range index.
        return count % 2 == 0 ? count / 2 - 1 : count / 2;
    }
}
