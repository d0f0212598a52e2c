/*
 * Turns a card sprite into a selectable card that handles press, drag and release from NGUI.
 * Pressing a card records its position and marks it as waiting. Dragging raycasts to the card
 * under the pointer and rebuilds the waiting set from every card in Playing.cardList between the
 * two positions. Releasing applies one select or deselect state to all waiting cards, raising or
 * lowering them and keeping the static selectedCards list in step. The waiting list and the drag
 * endpoints are static, so all cards share one gesture at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Eldeto.Upgrade;

/// <summary>
/// 扑克牌对象
/// </summary>
public class CardObject : MonoBehaviour
{
    //卡牌的图片
    public UISprite cardSprite;

    /// <summary>
    /// Shown over the card while it waits for selection by having its depth raised above
    /// cardSprite's; CardWait swaps the two depths.
    /// </summary>
    public UISprite pressedSprite;

    //卡牌是否是选择状态
    public bool isSelect = false;

    //是不是等待选择
    private bool isWaitSelect = false;

    /// <summary>
    /// True only on the card that received the press, from press until release. CardSelect reads it
    /// to tell a single tap from a drag.
    /// </summary>
    private bool isPressed = false;

    private Transform originTransform;

    public bool debug = true;

    //选中的卡牌对象
    public static List<GameObject> selectedCards = new List<GameObject>();

    //等待选择的牌
    private static List<GameObject> waitSelect = new List<GameObject>();

    /// <summary>
    /// The drag endpoints are static because the press starts on one card while the drag hits
    /// others.
    /// </summary>
    private static Vector2 beginPostion;
    private static Vector2 endPostion;

    /// <summary>
    /// Vertical offset in local units that a selected card is raised by.
    /// </summary>
    private float moveHeight = 30f;
    // Use this for initialization
    private void Start()
    {
        // The tag is what OnDrag checks to accept a raycast hit as a card.
        gameObject.tag = "poker";
    }

    //鼠标按下和抬起处理
    private void OnPress(bool isDown)
    {
        if (isDown)
        {
            // The pressed card's position becomes both endpoints, so a tap without drag covers
            // only this card.
            beginPostion = new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y);
            endPostion = beginPostion;
            CardWait(true);
            waitSelect.Add(gameObject);
            isPressed = true;
        }
        else
        {
            // Every waiting card takes the opposite of the pressed card's current state. Pressing
            // an unselected card and dragging over three cards selects all three, including any
            // already selected.
            bool b = !isSelect;
            foreach (GameObject s in waitSelect)
            {
                if (s != null)
                {
                    CardObject card = s.GetComponent<CardObject>();
                    card.CardSelect(b);
                    card.CardWait(false);
                }
            }
            // Cleared after the loop, so the pressed card's CardSelect call still sees isPressed
            // as true.
            isPressed = false;
            waitSelect.Clear();
        }
    }

    //鼠标拖动处理
    private void OnDrag(Vector2 delta)
    {
        // Only hits tagged "poker" move the drag end. Dragging over empty space or other objects
        // keeps the last card reached.
        GameObject pickedObject = CardObject.PickObject(UICamera.currentTouch.pos, UICamera.currentCamera);
        if (pickedObject != null && pickedObject.tag == "poker")
        {
            endPostion = new Vector2(pickedObject.transform.localPosition.x, pickedObject.transform.localPosition.y);
            CardObject.SelectedCardsByVector(Playing.cardList, beginPostion, endPostion);
        }
    }

    //卡牌选择，如果为真则选中
    public void CardSelect(bool v)
    {
        Vector3 position = transform.localPosition;
        // Selection and deselection act only on a real state change, so repeated calls do not move
        // the card twice.
        if (v && !isSelect)
        {
            isSelect = true;
            // During gsFillUpCard the card moves relative to its current y. In other states it
            // snaps to a fixed height above Playing.pokerPosition.y, so there it cannot drift.
            if (GameLogic.gameState == emGameStateUG.gsFillUpCard)
            {
                position.y += moveHeight;
            }
            else
            {
                position.y = Playing.pokerPosition.y + moveHeight;
            }
            transform.localPosition = position;
            // The broadcast fires only for the pressed card when fewer than two cards are waiting,
            // that is a tap on one card, and not while filling up cards.
            if (isPressed && waitSelect.Count < 2 && GameLogic.gameState != emGameStateUG.gsFillUpCard)
            {
            	NGUITools.Broadcast("ReadyDiffuse", gameObject);
            }
            if (!selectedCards.Contains(gameObject))
            {
                selectedCards.Add(gameObject);
            }
        }
        else if (!v && isSelect)
        {
            isSelect = false;
            if (GameLogic.gameState == emGameStateUG.gsFillUpCard)
            {
                position.y -= moveHeight;
            }
            else
            {
                position.y = Playing.pokerPosition.y;
            }
            transform.localPosition = position;
            if (selectedCards.Contains(gameObject))
            {
                selectedCards.Remove(gameObject);
            }
        }
    }

    public void SetCardSelect(bool b)
    {
        // Changes only the flag, without moving the card or updating selectedCards.
        isSelect = b;
    }

    // 卡牌是否在等待选择
    private void CardWait(bool v)
    {
        if (v && !isWaitSelect)
        {
            isWaitSelect = true;
            // Raising pressedSprite one depth above cardSprite makes it visible; lowering it one
            // below hides it behind the card.
            pressedSprite.depth = cardSprite.depth + 1;
        }
        else if (!v && isWaitSelect)
        {
            isWaitSelect = false;
            pressedSprite.depth = cardSprite.depth - 1;
        }
    }

    //卡牌操作调试信息
    private void PokerDebug(string info)
    {
        if (debug)
        {
            DebugManager.Log("CardObject", info);
        }
    }

    //设置等待选择状态
    private void SetCardWait(bool b)
    {
        isWaitSelect = b;
    }

    //选中区域的牌
    public static void SelectedCardsByVector(List<GameObject> list, Vector2 begin, Vector2 end)
    {
        float _beginX = begin.x;
        float _endX = end.x;
        float _endY = end.y;
        // Orders the x range so dragging right to left works. Begin x 100 and end x 20 give the
        // range 20 to 100.
        if (begin.x >= end.x)
        {
            _beginX = end.x;
            _endX = begin.x;
        }
        // 清空
        waitSelect.Clear();

        foreach (GameObject s in list)
        {
            float x = s.transform.localPosition.x;
            float y = s.transform.localPosition.y;
            // Cards count when their x is inside the range and their y is strictly within 65 units
            // of the drag end's y.
            bool b = x >= _beginX && x <= _endX && y > (_endY - 65f) && y < (_endY + 65f);
            s.GetComponent<CardObject>().CardWait(b);
            if (b)
            {
                waitSelect.Add(s);
            }
        }
    }

    //清空鼠标滑动选中的牌
    public void ClearWait()
    {
        waitSelect.Clear();
    }

    // 鼠标选中牌
    public static GameObject PickObject(Vector2 screenPos, Camera cam)
    {
        // A null camera falls back to Camera.main. Only objects with colliders can be hit, and the
        // first hit along the ray is returned.
        if (cam == null) cam = Camera.main;
        Ray ray = cam.ScreenPointToRay(screenPos);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            return hitInfo.collider.gameObject;
        }
        return null;
    }
}
