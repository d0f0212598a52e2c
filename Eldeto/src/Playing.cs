/*
 * Runs the client side of one four-seat table for a trick card game with a level rank, suit
 * calling, eight buried bottom cards and scored tricks, as a Unity component that owns the hand,
 * table and button widgets. Start registers UIHandleMessage with CommModule, which routes each
 * server message by main and sub id to an On… handler; game messages arrive as raw bytes and are
 * parsed into structs before they update the cards, clocks and labels. Button handlers send the
 * player's moves through gamemodule or common, and the server's reply message then drives the
 * visible result. Absolute room seats are turned into relative stations by getStation, so the
 * local player is always station 1 at the bottom and 2, 3 and 4 are right, top and left. Shared
 * state such as cardList, users, currentLevel, mainColor and GameLogic.gameState is static and
 * read by many handlers, so Clean, Awake and OnDestroy reset it between games and scenes.
 */
using Eldeto.Common;
using Eldeto.Common.Config;
using Eldeto.Game.PublicModule.Match;
using Eldeto.Upgrade;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PALM = Eldeto.Game.PublicModule.Match.MatchAdapt;

public class Playing : MonoBehaviour {
    public const string Tag = "Playing---";

    /// <summary>
    /// DateTime ticks are 100 ns each, so 4 * 100 * 1000 * 1000 = 400,000,000 ticks, which is 40
    /// seconds; OnApplicationPause disconnects when the app stays paused longer than that.
    /// </summary>
    private const long MAX_CNT_TICKS = 4 * 100 * 1000 * 1000;
    /// <summary>
    /// Seconds shown on the ready button's countdown each time StartClock runs: at scene start,
    /// after a table change result and when the ready button comes back.
    /// </summary>
    public static int m_timeout_prepare = 20;
    /// <summary>
    /// Rank of the level card in client numbering (2..14 for 2 to ace, 15 and 16 for the two
    /// jokers, per ParseToOurPoint). It is reset to 2 on the first round of a non-match game, read
    /// from the server at game end, on rejoin and from match rules, and is used by sorting, calling
    /// and tips.
    /// </summary>
    public static int currentLevel = 2;
    // 每次发牌完毕, 桌面上两排牌
    public static List<GameObject> cardList;
    /// <summary>
    /// Seated players keyed by relative station 1..4; AddUser replaces any existing entry, so each
    /// station holds at most one User.
    /// </summary>
    public static Dictionary<int, User> users;
    /// <summary>
    /// Maps a hand index in cardList to the card's local position before Diffuse moved it; Gather
    /// puts the x values back. Keys are unique, and a second add of the same index is caught in
    /// AddDiffuseCard, so the first recorded position wins.
    /// </summary>
    private Dictionary<int, Vector3> movedCardList;
    /// <summary>
    /// Cards currently spread apart by Diffuse; ReadyDiffuse does nothing when the touched card is
    /// already in here.
    /// </summary>
    private List<GameObject> diffuseList;
    /// <summary>
    /// The eight bottom cards as card objects, filled by SendBuryCards, OnMsgUserFill, OnMsgGameEnd
    /// or rejoin, and shown or hidden by ShowHideUnderCards.
    /// </summary>
    private List<GameObject> underCards;
    /// <summary>
    /// Cards of the last finished trick per relative station, moved here from each User by
    /// SavePreviousCards so the check-back button can show them again.
    /// </summary>
    private Dictionary<int, List<GameObject>> previousCards;
    /// <summary>
    /// Starting avatar positions per relative station, filled once by AddPosition in Start; ShowOK
    /// and SetPreparePosition read it, and OnMsgGameBegin compares against pos[1] to tell if the
    /// play layout is already in place.
    /// </summary>
    private Dictionary<int, Vector3> pos;
    /// <summary>
    /// Ready mark object per relative station; ShowOK adds at most one per station and DisapperOK
    /// destroys them.
    /// </summary>
    private Hashtable okList;
    /// <summary>
    /// Card objects showing the latest call. Its count also tells whether a call is already on the
    /// table: CanCallON needs more level cards than this, and CallMain sends a pair call when it is
    /// not empty.
    /// </summary>
    private List<GameObject> mainList; // 主牌列表

    /// <summary>
    /// Upper limit, in layout units, on the spacing between hand cards returned by GetSpaceWidth,
    /// and the spread width Diffuse uses for hands under 17 cards.
    /// </summary>
    private int maxWidth = 60;
    private float cardHeight = 129f;
    private float cardWidth = 93;
    /// <summary>
    /// Anchor of the player's hand row; Awake sets its y so the row sits at the bottom edge, and
    /// most hand layouts are placed relative to it.
    /// </summary>
    public static Vector3 pokerPosition = Vector3.zero;

    /// <summary>
    /// How many neighbouring cards Diffuse spreads next to a touched card.
    /// </summary>
    private int diffuseCount = 6;
    /// <summary>
    /// Scale used for played cards, previous-trick cards and the bottom cards when shown beside the
    /// table.
    /// </summary>
    private float scaleSize = 0.6f;
    /// <summary>
    /// Suit that leads the current trick, set from the first play of each trick; when the lead is a
    /// level-rank card it becomes mainColor instead. TipManager uses it to choose legal follow
    /// cards.
    /// </summary>
    public string currColor = "other";
    public UISprite u_signal;
    public UILabel u_lblTime;
    public UILabel ourPoker;
    public UISprite ourSprite;
    public UILabel otherPoker;
    public UISprite otherSprite;
    public UILabel ourLabel;
    public UILabel otherLabel;
    public UILabel scoreLabel;
    public GameObject card1;
    public GameObject card2;
    public UILabel directLabel;
    public GameObject clock;
    private UILabel secondLabel;
    public Transform TopUser;
    public Transform LeftUser;
    public Transform RightUser;
    public Transform BottomUser;
    public Transform BottomPoker;
    public Transform cardParent;
    public Transform makersState;
    public Transform scoresState;
    public GameObject readyButton;
    public GameObject changeButton;
    public GameObject outCardButton;
    public GameObject checkButton;
    public GameObject reselectButton;
    public GameObject buryButton;
    public GameObject robotButton;
    public GameObject checkBackButton;

    public UISprite spadeSprite;
    public UISprite heartSprite;
    public UISprite clubSprite;
    public UISprite diamondSprite;
    public UISprite NTSprite;
    public GameObject spadeButton;
    public GameObject heartButton;
    public GameObject clubButton;
    public GameObject diamondButton;
    public GameObject NTButton;

    public static UserInfo userInfoDialog;
    private Score score;

    /// <summary>
    /// Cards of the play now winning the trick; Update only enables the play button when the
    /// selection has exactly this many cards, and ShowTips picks its helper by this list's shape.
    /// </summary>
    private List<Poker> maxPokers = new List<Poker>();
    // User id <-> (房间位置、性别)
    private static Hashtable curr_table_users;

    /// <summary>
    /// True from ChangeTable until the local player's own room entry message arrives; meanwhile
    /// OnHallUserComeInRoomEx for others, OnGetUserDataEx, OnHallUserLeftRoom and OnHallUserReady
    /// drop their messages.
    /// </summary>
    private volatile bool m_changingTable = false;
    /// <summary>
    /// Set true when the local player enters a room and cleared when the server reports the local
    /// player ready, on leaving, on a failed room entry and on some server cuts.
    /// </summary>
    private static bool m_alwaysNotReady = false;
    public static bool AlwaysNotReady {
        get { return m_alwaysNotReady; }
        set { m_alwaysNotReady = value; }
    }

    private UILabel m_lblTableIndex;
    public GameObject m_loading;

    /// <summary>
    /// Builds a fixed hand of ranks 2 to 6 in all four suits (20 cards) plus three more, 23 in all,
    /// and runs the dealing animation on it, then shows the rank panel.
    /// </summary>
    void test() {
        List<Poker> pokers = new List<Poker>();
        for (int i = 2; i < 7; ++i) {
            pokers.Add(new Poker(i, "heart"));
            pokers.Add(new Poker(i, "club"));
            pokers.Add(new Poker(i, "diamond"));
            pokers.Add(new Poker(i, "spade"));
        }
        pokers.Add(new Poker(5, "heart"));
        pokers.Add(new Poker(10, "diamond"));
        pokers.Add(new Poker(13, "heart"));
        StartCoroutine(StartMoveCard(pokers));
        GameRankLife.Show();
    }

    // Use this for initialization
    void Awake() {
        // Every collection is created fresh here, so the static lists do not carry cards or users
        // over from an earlier load of this scene.
        cardList = new List<GameObject>();
        users = new Dictionary<int, User>();
        movedCardList = new Dictionary<int, Vector3>();
        diffuseList = new List<GameObject>();
        underCards = new List<GameObject>();
        pos = new Dictionary<int, Vector3>();
        okList = new Hashtable();
        curr_table_users = new Hashtable();
        mainList = new List<GameObject>();
        previousCards = new Dictionary<int, List<GameObject>>();
        play_num = 0;
        CanBlinkBottom = false;
        // Places the hand row so a 129-high card touches the bottom edge: for a manual height of
        // 640 this gives -(640 - 129) / 2 = -255.5.
        pokerPosition.y = -((ScreenAdaptUtil.ManualHeight - cardHeight) / 2);
        DebugManager.LogError("牌的显示位置：" + pokerPosition);

        m_changingTable = false;

        // In match games the match module hides buttons that match play does not use.
        if (BaseConfig.Instance().IsMatchGaming) {
            MatchAdapt.HideMatchNoUseBtns();
        }
    }
    /// <summary>
    /// True while the previous trick is shown; CheckBack ignores clicks meanwhile and ShowOutCard
    /// skips the play highlight.
    /// </summary>
    private bool mShowPreviousCards = false; // 是否显示上一圈的分数牌

    /// <summary>
    /// Callback added to RewardsModule.RefreshMoneyCallBack in Start and removed in OnDestroy;
    /// copies the hall's score into Global.LastScore and onto the local player at station 1 when
    /// present.
    /// </summary>
    private void RefreshPoint() {
        DebugManager.LogWarning("RefreshPoint ////////////////////////////////////");
        Global.LastScore = HallLogic.m_selfinfo.iScores;
        if (Playing.users != null && Playing.users.ContainsKey(1))
            users[1].Score = HallLogic.m_selfinfo.iScores;
    }

    /// <summary>
    /// Seconds from 1970-01-01, converted to local time, up to dt; for a local dt this is the Unix
    /// time in seconds.
    /// </summary>
    private static double GetStamp(DateTime dt) {
        TimeSpan ts = (dt - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)));
        return ts.TotalSeconds;
    }

    // Use this for initialization
    void Start() {
        // Setup order matters here: Clean empties any leftover cards, the message handler is
        // registered before the table is drawn, and AddPosition runs before ShowTableUsers because
        // ShowOK reads pos for ready marks.
        AudioManager.Instance().SetVolume(Settings.getBoolToInt(Settings.IsMusicOn()));
        RewardsModule.RefreshMoneyCallBack += RefreshPoint;
        StatisticsUtil.addUIEvent("gaming");
        Clean();
        common = CommModule.Singleton;
        common.RegUiMsgHandler(UIHandleMessage);
        CommModule.Active = true;
        MessageHandler.Singleton.Register();
        // Uses Dictionary.Add, so it can run only once per component; a second call would throw on
        // the existing station keys.
        AddPosition();
        StartCoroutine(RepaintTime());

        SetPokerPosition();
        StartClock(m_timeout_prepare);
        ShowTableUsers();

        // Saved game data from a reconnect is replayed after a short delay, and the ready button
        // is hidden because the game is already running.
        if (GlobalData.cutReturnData != null) {
            DisappearReadyButton();
            StartCoroutine(cutReturnData());
        }

        // 手动调整用户头像区域与POKER的布局
        if (BaseConfig.Instance().IsMatchGaming) {
            // Match games move the bottom-cards button 50 units down to fit the match layout of
            // the avatar area.
            Vector3 pos = checkButton.transform.localPosition;
            pos.y -= 50;
            checkButton.transform.localPosition = pos;
        }

        // The field first points to a prefab; it is replaced by an instance parented under this
        // table and kept hidden until a table change shows it.
        m_loading = GameObject.Instantiate(m_loading) as GameObject;
        m_loading.transform.parent = transform;
        m_loading.transform.localScale = new Vector3(1, 1, 1);
        m_loading.SetActive(false);
    }

    /// <summary>
    /// Waits 0.15 s, replays the reconnect data through OnMsgGameData, and only then clears
    /// bIsBreakReturn, since ShowTableUsers, OnHallUserReady and ShowTopState branch on that flag
    /// during the replay.
    /// </summary>
    private IEnumerator cutReturnData() {
        yield return new WaitForSeconds(0.15f);
        OnMsgGameData(GlobalData.cutReturnData);
        GameLogic.bIsBreakReturn = false;
    }
    /// <summary>
    /// On a reconnect the avatars jump to the in-game layout with a 0.001 s tween instead of the
    /// 0.5 s move at game start.
    /// </summary>
    private void SetPokerPosition() {
        DebugManager.LogError("屏幕底部位置：" + BottomPoker.localPosition);
        if (GlobalData.cutReturnData != null)
            SetPlayersPosition(0.001f);
    }
    // Update is called once per frame
    void Update() {
        // Escape first hides the loading overlay, then leaves the room only when the match module
        // allows leaving.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            if (m_loading != null && m_loading.activeSelf)
                m_loading.SetActive(false);
            if (!Eldeto.Game.PublicModule.Match.MatchModule.IsCanLeaveGame())
                return;
            ClickExitBtn.ExitRoom(this.gameObject);
        }

        // While burying, the label shows how many cards are picked and the done button is enabled
        // only at exactly 8; 7 or 9 selected keeps it disabled.
        if (GameLogic.gameState == emGameStateUG.gsFillUpCard) {
            UILabel buryButtonLabel = buryButton.transform.parent.FindChild("Label").GetComponent<UILabel>();
            buryButtonLabel.text = string.Format("请选择8张牌埋底，已选：{0}", CardObject.selectedCards.Count);

            // 埋牌时判断 ‘完成’ 按钮是否应该可以点击
            if (CardObject.selectedCards.Count == 8) {
                EnableBury();
            } else {
                if (buryButton.transform.parent.gameObject.activeSelf)
                    DisableBury();
            }
        }
        // Leading a trick (play_num 0) needs any non-empty selection; following needs the same
        // count as the winning play, so after a led pair only 2 selected cards enable the button.
        if (outCardButton.activeSelf) {    // ‘出牌’ 按钮可用
            if (play_num == 0) {
                if (CardObject.selectedCards.Count > 0)
                    EnableChupai();
                else
                    DisableChupai();
            } else {
                if (maxPokers.Count > 0 && CardObject.selectedCards.Count == maxPokers.Count)
                    EnableChupai();
                else
                    DisableChupai();
            }
        }
    }

    /// <summary>
    /// Sends a customer-info update with zeros, stops every coroutine and resets the static game
    /// state to gsSetRule, so the next scene load starts from a clean table; the reward callback is
    /// removed so the static event stops calling into this destroyed component.
    /// </summary>
    void OnDestroy() {
        HallModule.Singleton.SendGameCustomerInfo(
            HallLogic.m_selfinfo.dwUserID, Pub.GAME_ID, 0, 0);
        StopAllCoroutines();
        Clean();
        round_num = 0;
        GlobalData.cutReturnData = null;
        GameLogic.bIsBreakReturn = false;
        GameLogic.gameState = emGameStateUG.gsSetRule;
        RewardsModule.RefreshMoneyCallBack -= RefreshPoint;
    }

    /// <summary>
    /// Builds the local player from hall data at station 1 (in match games the score shown is the
    /// match life), then one User per entry of HallLogic.table_users at its relative station. Ready
    /// marks appear for users whose state has the ready bit, except during a reconnect, and
    /// curr_table_users is rebuilt as user id to {room station, sex}.
    /// </summary>
    private void ShowTableUsers() {
        User user = new User();
        user.Direct = Oritation.BOTTOM;
        user.Sex = SelfUserInfo.Sex;
        user.Username = SelfUserInfo.Nickname;
        user.Score = HallLogic.m_selfinfo.iScores;
        user.WinNum = HallLogic.m_selfinfo.lWin;
        user.LoseNum = HallLogic.m_selfinfo.lLose;
        user.TotalNum = HallLogic.m_selfinfo.lTotal;
        user.HeadLogo = HallLogic.UserDataEx.userData.iLogo;
        if (BaseConfig.Instance().IsMatchGaming) {
            user.Score = MatchData.SelfLife;
        }
        ShowAvatar(user);
        AddUser(1, user);

        ArrayList table_users = HallLogic.table_users;
        curr_table_users.Clear();
        foreach (ST_Simple_TableUser_EX t in table_users) {
            int direct = getStation(t.byRoomStation);
            User u = new User(t);
            u.Direct = (Oritation)direct;  // 住的方向
            u.HeadLogo = t.HeadIndex;
            if ((t.byStates & base_def.USERDATA_IAMREADY) != 0 && !GameLogic.bIsBreakReturn)
                ShowOK((Oritation)direct);
            curr_table_users.Add(t.userID, new int[] { t.byRoomStation, t.bSex });
            AddUser(direct, u);
            ShowAvatar(u);
        }
    }

    /// <summary>
    /// Sends the chat text to the server and at once shows it as a bubble over the local player,
    /// without waiting for the server echo.
    /// </summary>
    private void SendChatMsg(string message) {
        common.SendUserChat(message);
        ChatHelper.Singleton.ShowBubble(message,
                                        DirLTRB.BOTTOM,
                                        BottomUser,
                                        this);
    }
    #region show card
    /// <summary>
    /// 发牌动画
    /// </summary>
    /// <param name="pokers"></param>
    IEnumerator StartMoveCard(List<Poker> pokers) {
        // Every call button starts disabled; buttons light up only as matching cards arrive during
        // the deal.
        ShowCallMainState(true);
        SetCallState("spade", false);
        SetCallState("heart", false);
        SetCallState("club", false);
        SetCallState("diamond", false);
        SetCallState("other", false);

        // An even card count is rounded up to the next odd one before spacing is computed; with 25
        // cards GetSpaceWidth gives (854 - 93) / 25 = 30.44.
        float width = GetSpaceWidth(Screen.width, pokers.Count % 2 == 1 ? pokers.Count : pokers.Count + 1);
        DebugManager.Log("本次发牌需要叫主的级牌：" + currentLevel);

        // Deals one card every 0.5 s, and after each card resorts, resets colliders and depths and
        // re-lays out the whole hand, so the new card slides into its sorted place.
        for (int i = 0; i < pokers.Count; i++) {
            Poker p = pokers[i];
            var gameObj = initCard(p.Type, p.Number);
            cardList.Add(gameObj);

            // A level-rank card lights its suit's button only when CanCallON allows a call with
            // that suit.
            if (p.Number == currentLevel && CanCallON(p.Type)) {
                DebugManager.Log("级牌的count---{0}，花色---{1}", GetCountValue(p.Number), p.Type);
                SetCallState(p.Type, true);
            }
            // Jokers are ranks 15 and 16; with two of either joker in hand, the no-trump button
            // lights for the joker's type "other", unless the last call came from the local
            // player.
            if (p.Number > 14) {  //大小王
                DebugManager.Log("大王的count---" + GetCountValue(16));
                if (GetCountValue(15) == 2 || GetCountValue(16) == 2) {   // 有两张大王或两张小王时情况特殊
                    if (hasCalledDirect != 1)
                        SetCallState(p.Type, true);
                }
            }
            SortCards(cardList);
            ResetCollider(cardList);
            ResetDepth(cardList);
            CardManager.ArrangeCards(cardList, pokerPosition, width);
            Sound.PlaySound("click_card");
            yield return new WaitForSeconds(.5f);
        }

        // After the last card the next step depends on the server state: before burying, and with
        // no bury notice present, show the grab prompt 70 units above the call panel with a
        // 10-second clock; at burying, split the hand into two rows; past it, let the cards be
        // touched.
        Vector3 vect = transform.FindChild("call_main").localPosition;
        vect.y += 70;
        GameObject obj = GameObject.FindGameObjectWithTag("notice_bury");
        if (GameLogic.gameState < emGameStateUG.gsFillUpCard && obj == null) {
            PlayingHelper.ShowGrabing(gameObject, vect);
            ShowClock(10, new Vector3(-140, vect.y, 0));
            StartCoroutine("CountTime");
        }
        if (GameLogic.gameState == emGameStateUG.gsFillUpCard) {
            PlayingHelper.DestroyGrabing();
            TwoLineCards(cardList);
            EnableTouch(cardList);
        }
        if (GameLogic.gameState > emGameStateUG.gsFillUpCard) {
            EnableTouch(cardList);
            PlayingHelper.DestroyGrabing();
        }
    }

    /// <summary>
    /// Allows a call in a suit when the hand holds more level cards of it than the current call
    /// shows. Example: someone called one heart 2, so mainList has 1; holding two spade 2s gives 2
    /// &gt; 1 and returns true. If the local player made the current call, only the same suit may
    /// be raised, which turns a single into a pair.
    /// </summary>
    private bool CanCallON(string type) {
        if (FindCardsFromList(cardList, type, currentLevel).Count > mainList.Count) {
            if (hasCalledDirect == 1) {
                if (mainList.Count > 0 && CardManager.GetPokerType(mainList[0]).Equals(type)) {
                    return true;
                }
            } else {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 发牌动画
    /// </summary>
    /// <param name="pokers"></param>
    private void DealCardsAtOnce(List<Poker> pokers) {
        float width = GetSpaceWidth(Screen.width, pokers.Count % 2 == 1 ? pokers.Count : pokers.Count + 1);
        cardList.AddRange(GetListFromPokers(pokers));

        SortCards(cardList);
        ResetCollider(cardList);
        ResetDepth(cardList);
        CardManager.ArrangeCards(cardList, pokerPosition, width);
    }
    /// <summary>
    /// Counts hand cards of one rank regardless of suit; with the jokers 15 and 16 it tells whether
    /// the hand holds a joker pair.
    /// </summary>
    private int GetCountValue(int value) {
        return cardList.FindAll(delegate(GameObject card) {
            return CardManager.GetPokerNumber(card.name) == value;
        }).Count;
    }
    #region show main
    /// <summary>
    /// Shows the call panel 120 units above the hand row, or hides it; nothing happens when the
    /// child is missing.
    /// </summary>
    private void ShowCallMainState(bool isShow) {
        Transform t = transform.FindChild("call_main");
        if (t != null) {
            if (isShow)
                t.localPosition = new Vector3(t.localPosition.x, pokerPosition.y + 120, t.localPosition.z);
            t.gameObject.SetActive(isShow);
        }
    }
    // 设置叫主按钮状态
    private void SetCallState(string type, bool isOn) {
        // "other" maps to the no-trump sprite and is renamed "nt" so the sprite name and button
        // key match. The "_on" or "_disable" suffix set here is what CallMain checks before it
        // sends a call.
        UISprite sprite = null;
        switch (type) {
            case "spade":
                sprite = spadeSprite;
                break;
            case "club":
                sprite = clubSprite;
                break;
            case "diamond":
                sprite = diamondSprite;
                break;
            case "heart":
                sprite = heartSprite;
                break;
            case "other":
                sprite = NTSprite;
                type = "nt";
                break;
        }
        if (isOn) {
            sprite.spriteName = type + "_on";
            SetCallButton(type, true);
        } else {
            sprite.spriteName = type + "_disable";
            SetCallButton(type, false);
        }
    }

    // 设置叫主按钮是否可用
    private void SetCallButton(string type, bool enable) {
        // Enables or disables the call button matching the key from SetCallState; an unknown key
        // changes nothing.
        switch (type) {
            case "club":
                clubButton.GetComponent<UIButton>().isEnabled = enable;
                break;
            case "diamond":
                diamondButton.GetComponent<UIButton>().isEnabled = enable;
                break;
            case "heart":
                heartButton.GetComponent<UIButton>().isEnabled = enable;
                break;
            case "spade":
                spadeButton.GetComponent<UIButton>().isEnabled = enable;
                break;
            case "nt":
                NTButton.GetComponent<UIButton>().isEnabled = enable;
                break;
        }
    }

    /// <summary>
    /// The button's tag selects the suit. A call is sent only if its sprite still ends in "on", and
    /// that sprite is switched off at once so a second click cannot send again. A suit call becomes
    /// a pair call when a call is already on the table and the hand holds two level cards of that
    /// suit.
    /// </summary>
    private void CallMain(GameObject button) {
        string type = button.tag;
        switch (button.tag) {     // 叫主
            case "spade": {
                    if (spadeSprite.spriteName.EndsWith("on")) {  // 黑桃
                        spadeSprite.spriteName = "spade_disable";
                        int levelCardCount = FindCardsFromList(cardList, type, currentLevel).Count;
                        DebugManager.Log("黑桃" + currentLevel + "--" + levelCardCount);
                        bool m_call_two = false;
                        if (mainList.Count > 0 && levelCardCount == 2)
                            m_call_two = true;
                        gamemodule.SendCallChief(currentLevel, type, m_call_two);
                    }
                }
                break;
            case "heart": {
                    if (heartSprite.spriteName.EndsWith("on")) {  // 红桃
                        heartSprite.spriteName = "heart_disable";
                        int levelCardCount = FindCardsFromList(cardList, type, currentLevel).Count;
                        DebugManager.Log("红桃" + currentLevel + "--" + levelCardCount);
                        bool m_call_two = false;
                        if (mainList.Count > 0 && levelCardCount == 2)
                            m_call_two = true;
                        gamemodule.SendCallChief(currentLevel, type, m_call_two);
                    }
                }
                break;
            case "club": {
                    if (clubSprite.spriteName.EndsWith("on")) {  // 梅花
                        clubSprite.spriteName = "club_disable";
                        int levelCardCount = FindCardsFromList(cardList, type, currentLevel).Count;
                        DebugManager.Log("梅花" + currentLevel + "--" + levelCardCount);
                        bool m_call_two = false;
                        if (mainList.Count > 0 && levelCardCount == 2)
                            m_call_two = true;
                        gamemodule.SendCallChief(currentLevel, type, m_call_two);
                    }
                }
                break;
            case "diamond": {
                    if (diamondSprite.spriteName.EndsWith("on")) {  // 方块
                        diamondSprite.spriteName = "diamond_disable";
                        int levelCardCount = FindCardsFromList(cardList, type, currentLevel).Count;
                        DebugManager.Log("方块" + currentLevel + "--" + levelCardCount);
                        bool m_call_two = false;
                        if (mainList.Count > 0 && levelCardCount == 2)
                            m_call_two = true;
                        gamemodule.SendCallChief(currentLevel, type, m_call_two);
                    }
                }
                break;
            // No trump sends a joker pair: rank 15 when the hand holds two small jokers, otherwise
            // 16, always as a pair. All four suit buttons are then turned off.
            case "NT": {
                    if (NTSprite.spriteName.EndsWith("on")) {         // 无王
                        NTSprite.spriteName = "nt_disable";
                        type = "other";
                        int point = GetCountValue(15) == 2 ? 15 : 16;
                        DebugManager.Log("大小王--" + point + "  type---" + type);
                        gamemodule.SendCallChief(point, type, true);
                        SetCallState("spade", false);
                        SetCallState("heart", false);
                        SetCallState("club", false);
                        SetCallState("diamond", false);
                    }
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// Matches a card on both suit and rank; the suit text is converted with
    /// CardManager.GetPokerType before it is compared with each card's colour.
    /// </summary>
    private List<GameObject> FindCardsFromList(List<GameObject> list, string type, int value) {
        return list.FindAll(delegate(GameObject card) {
            return CardManager.GetPokerColor(card) == CardManager.GetPokerType(type) &&
                CardManager.GetPokerNumber(card.name) == value;
        });
    }

    /// <summary>
    /// Collider z starts at list.Count / 100, which is integer division (0 for any hand under 100
    /// cards), and drops 0.01 per card, so the cards get z values 0, -0.01, -0.02 and so on. Every
    /// collider ends disabled, so touch stays off until EnableTouch.
    /// </summary>
    private void ResetCollider(List<GameObject> list) {
        float z = list.Count / 100;
        foreach (GameObject obj in list) {
            BoxCollider bc = obj.GetComponent<BoxCollider>();
            bc.center = new Vector3(bc.center.x, bc.center.y, z);
            z -= 0.01f;
            bc.enabled = false;
        }
    }
    // 设置每张牌的深度
    private void ResetDepth(List<GameObject> list) {
        // Each card takes two depth slots: its pressed sprite at d, other sprites at d + 1 and
        // icon sprites at d + 2. Card 0 uses 0..2 and card 1 uses 2..4, so each later card in the
        // list draws above the one before it.
        int depth = 0;
        foreach (GameObject obj in list) {
            UISprite[] sprites = obj.GetComponentsInChildren<UISprite>(true);
            foreach (UISprite sp in sprites) {
                if (sp.spriteName.EndsWith("pressed")) {
                    sp.depth = depth;
                } else {
                    sp.depth = depth + 1;
                    if (sp.spriteName.EndsWith("icon")) {
                        sp.depth = depth + 2;
                    }
                }
            }
            depth = depth + 2;
        }
    }

    /// <summary>
    /// The new card takes this table's scale and its sprites are made pixel perfect before it is
    /// laid out.
    /// </summary>
    private GameObject initCard(string type, int point) {
        GameObject card = (GameObject)Instantiate(CardManager.CreateCard(type, point));
        card.transform.parent = gameObject.transform;
        card.transform.localScale = gameObject.transform.localScale;
        foreach (UISprite sp in card.GetComponentsInChildren<UISprite>()) {
            sp.MakePixelPerfect();
        }

        return card;
    }
    #endregion

    /// <summary>
    /// Returns null for an empty station, so callers check for null before they use the result.
    /// </summary>
    private User GetUser(int station) {
        User user = null;
        if (users.ContainsKey(station))
            user = users[station];
        return user;
    }

    /// <summary>
    /// The portrait at that station learns its station for clicks; any earlier user there is
    /// replaced, not duplicated.
    /// </summary>
    private void AddUser(int station, User user) {
        Transform trans = GetTransform((Oritation)station);
        ClickPortrait port = trans.FindChild("portrait_bg").GetComponent<ClickPortrait>();
        port.direct = station;
        user.Direct = (Oritation)station;
        if (users.ContainsKey(station))
            users.Remove(station);
        users.Add(station, user);
        DebugManager.Log("添加user-------------" + station);
    }

    #region position
    /// <summary>
    /// Stations 1 to 4 map to the bottom, right, top and left avatars; this is the same order
    /// GetTransform uses.
    /// </summary>
    private void AddPosition() {
        pos.Add(1, BottomUser.localPosition);
        pos.Add(2, RightUser.localPosition);
        pos.Add(3, TopUser.localPosition);
        pos.Add(4, LeftUser.localPosition);
    }
    #endregion

    #region 牌逻辑

    #region sort
    /// <summary>
    /// After the colour sort, every level-rank card is moved to just after the last joker's index,
    /// which is found before the level cards are removed; with no jokers the index is -1, so the
    /// level cards go to the front.
    /// </summary>
    private void SortCards(List<GameObject> targetList) {
        // 将牌按照花色排序
        CardManager.SortColorPokers(targetList);
        // 将主牌排到最后
        int last14index = -1;
        last14index = targetList.FindLastIndex(delegate(GameObject obj) {
            return CardManager.GetPokerNumber(obj.name) > 14;
        });
        List<GameObject> list = targetList.FindAll(delegate(GameObject obj) {
            return CardManager.GetPokerNumber(obj.name) == currentLevel;
        });
        foreach (GameObject o in list) {
            targetList.Remove(o);
        }
        targetList.InsertRange(last14index + 1, list);
    }
    #endregion

    #region move push
    /// <summary>
    /// Lowers every selected card through a copy of the shared selection, then clears the shared
    /// list itself.
    /// </summary>
    private void DownCards() {
        List<GameObject> cobjs = null;
        if (CardObject.selectedCards.Count > 0) {
            cobjs = new List<GameObject>(CardObject.selectedCards);
            foreach (GameObject obj in cobjs) {
                CardObject co = obj.GetComponent<CardObject>();
                co.CardSelect(false);
            }
            CardObject.selectedCards.Clear();
        }
        if (cobjs != null) {
            cobjs.Clear();
            cobjs = null;
        }
    }
    /// <summary>
    /// Touch works through each card's BoxCollider, so enabling and disabling colliders is how the
    /// hand is locked and unlocked.
    /// </summary>
    private void EnableTouch(List<GameObject> targetList) {
        foreach (GameObject obj in targetList) {
            BoxCollider bc = obj.GetComponent<BoxCollider>();
            bc.enabled = true;
        }
    }
    private void DisableTouch(List<GameObject> targetList) {
        foreach (GameObject obj in targetList) {
            BoxCollider bc = obj.GetComponent<BoxCollider>();
            bc.enabled = false;
        }
    }
    #endregion

    /// <summary>
    /// True while a game is set up but play has not started, or at the end of a game when the level
    /// is at or below GameLogic.min_to_point; false in all other states.
    /// </summary>
    public static bool NeedReduceScore() {
        if (GameLogic.gameState > emGameStateUG.gsSetRule && GameLogic.gameState < emGameStateUG.gsPlayCard) {
            return true;
        } else {
            if (GameLogic.gameState == emGameStateUG.gsEnd) {
                return currentLevel <= GameLogic.min_to_point ? true : false;
            } else {
                return false;
            }
        }
    }
    /// <summary>
    /// Dialog callback: on confirm it leaves the room, clears all table state, disconnects from the
    /// game server and loads the room choice scene.
    /// </summary>
    public void Quit(bool isOK) {
        if (isOK) {
            common.SendRoomLeft();
            users.Clear();
            curr_table_users.Clear();
            okList.Clear();
            GlobalData.cutReturnData = null;
            GameLogic.bIsBreakReturn = false;
            CardObject.selectedCards.Clear();
            common.SendCutGameServer();
            m_alwaysNotReady = false;
            GameLogic.gameState = emGameStateUG.gsSetRule;
            SceneManager.LoadAppScenes("RoomChoose");
        }
    }

    /// <summary>
    /// The width passed in is replaced with 854, so the result depends only on count: 854 is not
    /// below 780, so the usable width is 854 - 93 = 761 and the spacing is min(761 / count, 60). 10
    /// cards give 60; 25 give 30.44.
    /// </summary>
    private float GetSpaceWidth(float totalWidth, int count) {
        totalWidth = 854f;
        float tw = totalWidth > 854f ? 854f : totalWidth;
        // 牌总宽度
        tw = (tw < 780) ? tw : tw - cardWidth;
        DebugManager.Log("total width : " + totalWidth + "  current space width : " + (tw / count));
        return (tw / count > maxWidth) ? maxWidth : (tw / count);
    }
    #endregion

    /// <summary>
    /// Turns a 1-based room station into a relative station, with curr_station being the local
    /// 0-based seat. With curr_station 2, station 3 gives 1 (self), 4 gives 2, 1 gives -1 + 4 = 3
    /// and 2 gives 0 + 4 = 4. Callers holding a 0-based seat pass seat + 1.
    /// </summary>
    private int getStation(int byRoomStation) {
        int curr_station = HallLogic.curr_station;
        int direct = byRoomStation - curr_station;
        if (direct <= 0) {
            direct = direct + 4;
        }
        return direct;
    }

    #region get outCard pos & tran
    /// <summary>
    /// The local player's plays sit 149 units above the hand row. Others sit beside their avatar,
    /// offset by 93 * 0.6 + (count / 2 + 2) * 20; for 4 cards that is 55.8 + 80 = 135.8, subtracted
    /// for the right player and added for top and left.
    /// </summary>
    private Vector3 GetOutCardPosition(int count, Oritation oritation) {
        Vector3 vect = new Vector3(0, 0, 0);
        switch (oritation) {
            case Oritation.BOTTOM:
                vect = pokerPosition;
                vect.y += (cardHeight + 20);
                break;
            case Oritation.RIGHT:
                vect = RightUser.localPosition;
                vect.x -= (cardWidth * scaleSize + (count / 2 + 2) * 20);
                break;
            case Oritation.TOP:
                vect = TopUser.localPosition;
                vect.x += (cardWidth * scaleSize + (count / 2 + 2) * 20);
                break;
            case Oritation.LEFT:
                vect = LeftUser.localPosition;
                vect.x += (cardWidth * scaleSize + (count / 2 + 2) * 20);
                break;
        }
        return vect;
    }

    /// <summary>
    /// Any value outside the four stations falls back to this table's own transform.
    /// </summary>
    private Transform GetTransform(Oritation direct) {
        Transform trans = transform;
        switch (direct) {
            case Oritation.BOTTOM:
                trans = BottomUser;
                break;
            case Oritation.RIGHT:
                trans = RightUser;
                break;
            case Oritation.TOP:
                trans = TopUser;
                break;
            case Oritation.LEFT:
                trans = LeftUser;
                break;
        }
        return trans;
    }

    /// <summary>
    /// The four wrappers hand back ChatHelper's coroutine for one side each, so the bubble for that
    /// direction can be hidden through the coroutine API.
    /// </summary>
    private IEnumerator SetBubbleInvisible_L() {
        return ChatHelper.Singleton.SetBubbleInvisible(DirLTRB.LEFT);
    }
    private IEnumerator SetBubbleInvisible_T() {
        return ChatHelper.Singleton.SetBubbleInvisible(DirLTRB.TOP);
    }
    private IEnumerator SetBubbleInvisible_R() {
        return ChatHelper.Singleton.SetBubbleInvisible(DirLTRB.RIGHT);
    }
    private IEnumerator SetBubbleInvisible_B() {
        return ChatHelper.Singleton.SetBubbleInvisible(DirLTRB.BOTTOM);
    }
    #endregion

    #region 列表移动、销毁
    /// <summary>
    /// Destroy removes the objects at the end of the frame, but the list is emptied at once, so
    /// later code no longer sees them.
    /// </summary>
    private void DestroyList(List<GameObject> list) {
        foreach (GameObject obj in list) {
            Destroy(obj);
        }
        list.Clear();
    }

    /// <summary>
    /// Removes by instance id, so only those exact objects leave origList; an object not in the
    /// list leaves it unchanged.
    /// </summary>
    private void RemoveList(List<GameObject> origList, List<GameObject> descList) {
        foreach (GameObject o in descList) {
            GameObject card = o;
            var temp = origList.Find(delegate(GameObject obj) {
                return obj.GetInstanceID() == card.GetInstanceID();
            });
            origList.Remove(temp);
        }
    }

    /// <summary>
    /// Removes the matching cards from the list but keeps their objects alive.
    /// </summary>
    private void RemoveList(List<GameObject> origList, List<Poker> pokers) {
        RemoveList(origList, pokers, false);
    }
    /// <summary>
    /// Finds the first card with the same rank and suit for each Poker, so a pair in pokers removes
    /// both copies one at a time. With needDestroy the card is destroyed at once, so a layout right
    /// after no longer sees it.
    /// </summary>
    private void RemoveList(List<GameObject> origList, List<Poker> pokers, bool needDestroy) {
        foreach (Poker p in pokers) {
            Poker poker = p;
            var temp = origList.Find(delegate(GameObject obj) {
                return CardManager.GetPokerNumber(obj.name) == poker.Number && CardManager.GetPokerType(obj) == poker.Type;
            });
            if (needDestroy) {
                DestroyImmediate(temp);
            }
            origList.Remove(temp);
        }
    }
    #endregion

    #region get card
    /// <summary>
    /// Reads rank and suit back from each card object so the server can be sent Poker values.
    /// </summary>
    private List<Poker> GetPokersFromList(List<GameObject> list) {
        List<Poker> pokers = new List<Poker>();
        foreach (GameObject obj in list) {
            Poker poker = new Poker(CardManager.GetPokerNumber(obj.name), CardManager.GetPokerType(obj));
            pokers.Add(poker);
        }
        return pokers;
    }

    /// <summary>
    /// Each Poker becomes a new card object under this table; the caller owns the objects and must
    /// destroy them.
    /// </summary>
    private List<GameObject> GetListFromPokers(List<Poker> pokers) {
        List<GameObject> list = new List<GameObject>();
        foreach (Poker poker in pokers) {
            GameObject obj = initCard(poker.Type, poker.Number);
            list.Add(obj);
        }
        return list;
    }
    #endregion
    #region handle button event
    /// <summary>
    /// 准备按钮
    /// </summary>
    private void Ready() {
        // Hides the ready panel first, then reports ready; the ready mark only appears when the
        // server's ready message comes back.
        DisappearReadyButton();
        common.SendIAmReady();
    }

    /// <summary>
    /// 换桌按钮
    /// </summary>
    private void ChangeTable() {
        // Locks the ready button and shows the loading overlay, empties the task queue, the hall's
        // user list and this table, then sets m_changingTable so stale messages from the old table
        // are dropped until the local player's own entry arrives.
        DisableReadyButton();

        m_loading.SetActive(true);
        common.ClearTask(); // 清除任务队列
        HallLogic.table_users.Clear();  // 用户列表
        Clean();
        DebugManager.Log("ChangeTable...");
        m_changingTable = true;
        foreach (User u in users.Values) {
            DelAvatar(u);
        }
        CommModule.ChangeTableEx((ushort)GameLogic.GameServerId);
        if (score != null) {
            score.DestroyScores();
        }
    }
    /// <summary>
    /// 埋底按钮
    /// </summary>
    private void SendBuryCards() {
        // Needs exactly 8 selected cards. They move into underCards and are sent to the server,
        // then the avatars and clock return, the bottom-card marks are removed from the hand, the
        // buried cards leave the hand and are hidden, and the remaining hand is re-laid out.
        if (CardObject.selectedCards.Count == 8) {
            HideBuryState();
            underCards.AddRange(CardObject.selectedCards);
            CardObject.selectedCards.Clear();
            gamemodule.SendFillCards(GetPokersFromList(underCards));
            ShowHideUsers(true);
            HideClock();
            RemoveBottomIcon(cardList);
            RemoveList(cardList, underCards);
            ShowHideUnderCards(underCards, false);

            ShowCheckButton(true);
            ResetCollider(cardList);
            ResetDepth(cardList);
            CardManager.ArrangeCards(cardList, pokerPosition, GetSpaceWidth(Screen.width, cardList.Count), cardList);
        } else {
            DebugManager.LogWarning("底牌数量不对");
        }
    }
    /// <summary>
    /// Each bottom-card mark is a child named "Sprite"; DestroyImmediate removes it at once so the
    /// cards are clean before the re-layout.
    /// </summary>
    private void RemoveBottomIcon(List<GameObject> list) {
        foreach (GameObject obj in list) {
            Transform sprite = obj.transform.FindChild("Sprite");
            if (sprite != null) {
                DestroyImmediate(sprite.gameObject);
            }
        }
    }

    /// <summary>
    /// 按钮--底牌
    /// </summary>
    private void ViewUnderCards() {
        // Toggles the bottom cards. Showing them schedules a hide after 3 s, and any earlier
        // pending hide is cancelled first so it cannot hide a view that was just opened.
        CancelInvoke("HideUnderCards");
        if (underCards != null && underCards.Count > 0) {
            if (underCards[0].activeSelf) {
                ShowHideUnderCards(underCards, false);
            } else {
                ShowHideUnderCards(underCards, true);
                Invoke("HideUnderCards", 3f);
            }
        }
    }
    /// <summary>
    /// 倒计时自动结束时调用
    /// </summary>
    private void HideUnderCards() {
        // Called by the 3-second Invoke from ViewUnderCards.
        ShowHideUnderCards(underCards, false);
    }
    /// <summary>
    /// 按钮--上桌
    /// </summary>
    private void CheckBack() {
        // Hides the current trick, shows the previous one and restarts its 3-second hide timer;
        // clicks are ignored while it is already shown.
        if (mShowPreviousCards) return;
        ShowUsersCards(false);
        ShowPreviousCards(true);
        StopCoroutine("HidePreviousCards");
        StartCoroutine("HidePreviousCards");
    }

    /// <summary>
    /// Started by name, so CheckBack can stop a running copy before it starts a new one.
    /// </summary>
    private IEnumerator HidePreviousCards() {
        yield return new WaitForSeconds(3f);
        ShowPreviousCards(false);
        ShowUsersCards(true);
    }
    /// <summary>
    /// 按钮--重选
    /// </summary>
    private void ReselectCards() {
        // Lowers all selected cards and empties underCards; the cards themselves stay in the hand,
        // so only the list is cleared, not the objects.
        DownCards();
        underCards.Clear();
    }
    /// <summary>
    /// 出牌
    /// </summary>
    private void OutingCards() {
        // Hides the play button until the server answers; OnMsgPlayCards shows it again if the
        // play is rejected. Playing by hand also cancels the local player's auto-play.
        if (CardObject.selectedCards.Count == 0) {
            return;
        }
        DebugManager.Log("此次出牌数量-----" + CardObject.selectedCards.Count);
        outCardButton.SetActive(false);
        gamemodule.SendPlayCards(GetPokersFromList(CardObject.selectedCards));
        if (users[1].IsManaged == true) {
            gamemodule.SendSetTrust(0);    // 取消机器人托管
        }
    }

    /// <summary>
    /// Spreading only applies to hands of 15 or more cards, to a card that is in the hand, not
    /// selected and not already spread. An earlier spread is undone first, so only one group is
    /// ever spread.
    /// </summary>
    private void ReadyDiffuse(GameObject touchObj) {
        if (cardList == null || cardList.Count < 15) {
            return;
        }
        if (cardList.Contains(touchObj) &&
            !CardObject.selectedCards.Contains(touchObj) &&
            !diffuseList.Contains(touchObj)) {
            if (movedCardList.Count > 0) {
                // 如果已经有移动了的牌，先归位，再移动新的牌
                Gather();
            }
            Diffuse(touchObj);
        }
    }
    /// <summary>
    /// Spread width depends on hand size: more than 21 cards use 43, fewer than 17 use 60, and 17
    /// to 21 use 50. The target and its neighbours are moved diffuseWidth apart in 0.1 s tweens,
    /// and the other cards are squeezed into what is left of the 854-unit row, whose half, 427, is
    /// the edge used below.
    /// </summary>
    private void Diffuse(GameObject card) {
        float duration = 0.1f;
        int diffuseWidth;
        if (cardList.Count > 21) {
            diffuseWidth = 43;
        } else if (cardList.Count < 17) {
            diffuseWidth = maxWidth;
        } else {
            diffuseWidth = 50;
        }
        int targetIndex = cardList.IndexOf(card);
        AddDiffuseCard(targetIndex);
        diffuseList.Add(card);
        // Near the left end (index 6 or less) the next six cards to the right spread out, and the
        // rest share the space from there to x = 427.
        if (targetIndex <= diffuseCount) {
            // 散列牌左侧边缘，两位     散列牌右侧边缘，八位
            for (int i = targetIndex + 1; i < targetIndex + 1 + diffuseCount; i++) {
                AddDiffuseCard(i);
                diffuseList.Add(cardList[i]);
                CardManager.addMoveTween(cardList[i],
                    cardList[targetIndex].transform.localPosition.x + diffuseWidth * (i - targetIndex),
                    cardList[i].transform.localPosition.y, duration);
            }
            // Spacing for the squeezed right-hand cards: (427 + |x of target| - width * 5 - 93)
            // divided by the number of cards after the spread group.
            float space = (427f + Mathf.Abs(cardList[targetIndex].transform.localPosition.x) - diffuseWidth * (diffuseCount - 1) - cardWidth) / (cardList.Count - diffuseCount - targetIndex);
            for (int i = targetIndex + diffuseCount + 1; i < cardList.Count; i++) {
                AddDiffuseCard(i);
                CardManager.addMoveTween(cardList[i],
                    cardList[targetIndex].transform.localPosition.x + diffuseWidth * diffuseCount + space * (i - diffuseCount - targetIndex),
                    cardList[i].transform.localPosition.y, duration);
            }
        } else if (targetIndex >= cardList.Count - diffuseCount) {
            // Near the right end the six cards to the left spread out, and the rest are squeezed
            // toward the left edge.
            for (int i = targetIndex - 1; i >= targetIndex - diffuseCount; i--) {
                AddDiffuseCard(i);
                diffuseList.Add(cardList[i]);
                CardManager.addMoveTween(cardList[i],
                    cardList[targetIndex].transform.localPosition.x + diffuseWidth * (i - targetIndex),
                    cardList[i].transform.localPosition.y, duration);
            }
            float space = (427f + Mathf.Abs(cardList[targetIndex].transform.localPosition.x) - diffuseWidth * diffuseCount - cardWidth / 2) / (targetIndex - diffuseCount + 1);
            for (int i = targetIndex - diffuseCount - 1; i >= 0; i--) {
                if (i < 0) break;
                AddDiffuseCard(i);
                CardManager.addMoveTween(cardList[i],
                    cardList[targetIndex].transform.localPosition.x - diffuseWidth * diffuseCount - space * (targetIndex - diffuseCount - i),
                    cardList[i].transform.localPosition.y, duration);
            }
        } else {
            // In the middle, (6 + 1) / 2 = 3 cards on each side spread out around the target, and
            // the remaining cards on each side are squeezed toward their own edge.
            for (int i = targetIndex - (diffuseCount + 1) / 2; i <= targetIndex + (diffuseCount + 1) / 2; i++) {
                diffuseList.Add(cardList[i]);
                if (i == targetIndex) {
                    continue;
                }
                AddDiffuseCard(i);
                if (i > 0 && i < cardList.Count) {
                    CardManager.addMoveTween(cardList[i],
                    card.transform.localPosition.x + diffuseWidth * (i - targetIndex),
                    cardList[i].transform.localPosition.y, duration);
                }
            }
            // Example with width 50, target at x = 0, index 10 of 20 cards: right spacing is (427
            // - 0 - 50 * 2 - 93) / (20 - 10 - 3) = 234 / 7, about 33.4, starting from x = 0 + 50 *
            // 6 / 2 = 150.
            float leftSpace = (427f + cardList[targetIndex].transform.localPosition.x - diffuseWidth * diffuseCount / 2 - cardWidth / 2) / (targetIndex - diffuseCount / 2 + 1);
            float rightSpace = (427f - cardList[targetIndex].transform.localPosition.x - diffuseWidth * (diffuseCount / 2 - 1) - cardWidth) / (cardList.Count - targetIndex - diffuseCount / 2);

            int diffuseLeftStart = targetIndex - (diffuseCount + 1) / 2;
            int diffuseRightStart = targetIndex + (diffuseCount + 1) / 2;

            float leftX = card.transform.localPosition.x - diffuseWidth * diffuseCount / 2;
            float rightX = card.transform.localPosition.x + diffuseWidth * diffuseCount / 2;

            for (int i = 0; i < cardList.Count; i++) {
                if (i >= diffuseLeftStart && i <= diffuseRightStart) {
                    continue;
                }
                AddDiffuseCard(i);
                if (i < diffuseLeftStart) {
                    CardManager.addMoveTween(cardList[i], leftX + ((i - diffuseLeftStart) * leftSpace), cardList[i].transform.localPosition.y, duration);
                }
                if (i > diffuseRightStart) {
                    CardManager.addMoveTween(cardList[i], rightX + ((i - diffuseRightStart) * rightSpace), cardList[i].transform.localPosition.y, duration);
                }
            }
        }
    }

    /// <summary>
    /// Puts each moved card back at its recorded x but keeps its current y, so a card raised by
    /// selection stays raised.
    /// </summary>
    private void Gather() {
        foreach (int i in movedCardList.Keys) {
            GameObject obj = cardList[i];
            Vector3 vect = movedCardList[i];
            vect.y = obj.transform.localPosition.y;
            obj.transform.localPosition = vect;
        }
        ClearMovedCards();
    }
    /// <summary>
    /// Forgets the spread without moving any card; used when the hand changes, since stored indices
    /// would no longer match cardList.
    /// </summary>
    private void ClearMovedCards() {
        movedCardList.Clear();
        diffuseList.Clear();
    }
    /// <summary>
    /// Dictionary.Add throws on a repeated index, and cardList[index] throws when the index is
    /// outside the hand; both are caught and logged, so a repeated index keeps its first recorded
    /// position.
    /// </summary>
    private void AddDiffuseCard(int index) {
        try {
            movedCardList.Add(index, cardList[index].transform.localPosition);
        } catch (Exception e) {
            DebugManager.LogWarning("add diffuse warning : " + e);
        }
    }
    /// <summary>
    /// 大局结束或设置规则时进行清理工作
    /// </summary>
    private void Clean() {
        // StopCoroutine by name stops only copies started by name, which is how OnMsgGameBegin
        // starts the deal.
        StopCoroutine("StartMoveCard");
        HideClock();
        ShowTopState(false);
        ShowCallMainState(false);
        ShowCheckButton(false);
        outCardButton.SetActive(false);
        CardObject.selectedCards.Clear();

        DestroyList(cardList);
        DestroyList(underCards);
        DestroyList(mainList);
        DisapperOK(0);
        ClearMovedCards();
        // Each player's shown cards and auto-play marker go too, and all auto-play flags are
        // reset.
        foreach (User u in users.Values) {
            u.DestroyCards();
            u.CardNumber = 0;
            u.IsManaged = false;
            if (u.Robot != null) DestroyImmediate(u.Robot);
        }
        PlayingHelper.DestroyRobot();
        PlayingHelper.DestroyTipZhuang();
        PlayingHelper.DestroyBurying();
        PlayingHelper.DestroyGrabing();

        // Burying hides the avatars; if the bury panel is still open, closing it also brings them
        // back.
        if (buryButton.transform.parent.gameObject.activeSelf) {
            buryButton.transform.parent.gameObject.SetActive(false);
            ShowHideUsers(true);
        }
        TopUser.FindChild("nickname").gameObject.SetActive(true);
        LeftUser.FindChild("nickname").gameObject.SetActive(true);
        RightUser.FindChild("nickname").gameObject.SetActive(true);
        BottomUser.FindChild("nickname").gameObject.SetActive(true);
    }

    /// <summary>
    /// Points on the table: each 5 counts 5, each 10 and king (13) counts 10. Example: 5, 10, K and
    /// 3 give 5 + 10 + 10 = 25.
    /// </summary>
    private int GetScoreFromCards(List<GameObject> list) {
        int num = 0;
        foreach (GameObject obj in list) {
            int value = CardManager.GetPokerNumber(obj.name);
            if (value == 5) {
                num += 5;
            } else if (value == 10 || value == 13) {
                num += 10;
            }
        }
        return num;
    }

    /// <summary>
    /// True for the same three ranks GetScoreFromCards counts.
    /// </summary>
    private bool IsScoreCard(GameObject card) {
        int value = CardManager.GetPokerNumber(card.name);
        if (value == 5 || value == 10 || value == 13) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Asks for the user's logo; the reply arrives later as a user data message handled by
    /// OnGetUserDataEx.
    /// </summary>
    private void getUserHead(uint userid) {
        CommModule.GetUserLogoIndex(userid, 0);
    }
    #endregion

    //Pause.
    private long mTicksWhenPause = 0;
    public static bool bServerCut_MainServer = false;
    /// <summary>
    /// Static field set once from GameModule.Singleton and used for all game requests: calls,
    /// burying, plays and auto-play.
    /// </summary>
    public static GameModule gamemodule = GameModule.Singleton;
    public static CommModule common;
    public int maxplayer;
    /// <summary>
    /// Plays made in the current trick: 0 when leading, 4 when the trick is complete; rejoin
    /// rebuilds it from the played cards.
    /// </summary>
    public int play_num;
    /// <summary>
    /// Relative station of the banker, or 0 before any banker is known; its parity, compared with
    /// the trick winner's, decides whether trick points count.
    /// </summary>
    public int currentBanker;
    /// <summary>
    /// Rounds played, taken from the server at game end; 0 makes the next non-match game start
    /// again at level 2.
    /// </summary>
    public int round_num;
    public static string mainColor = "other";
    private bool hasShowKoudi;
    /// <summary>
    /// Relative station of the last player who called, or 0 when no call was made; ShowTopState
    /// shows it and CanCallON and the deal check whether it is 1.
    /// </summary>
    private int hasCalledDirect;
    /// <summary>
    /// Last base score shown in match games, so the display only refreshes when the rules change
    /// it.
    /// </summary>
    private int baseScore;
    public UISpriteAnimationDrasazo AnimBlinkBottom;
    public UISpriteAnimationDrasazo AnimBlinkRight;
    public UISpriteAnimationDrasazo AnimBlinkTop;
    public UISpriteAnimationDrasazo AnimBlinkLeft;
    /// <summary>
    /// Set on the local player's room entry from the card-spark prop check.
    /// </summary>
    public bool CanBlinkBottom;
    #region OnApplicationPause
    /// <summary>
    /// Records the time on pause; on resume after more than 40 s the message handler is removed,
    /// queued messages are dropped and a dialog leads to OnDisconnect.
    /// </summary>
    private void OnApplicationPause(bool paused) {
        if (paused) {
            mTicksWhenPause = DateTime.Now.Ticks;
        } else {
            if (DateTime.Now.Ticks - mTicksWhenPause > MAX_CNT_TICKS) {
                CommModule.Singleton.UnRegUiMsgHandler(UIHandleMessage);
                CommModule.ClearMsgQueue();

                Dialog.Show("因为您长时间不操作，网络已断开。请重新登录。", OnDisconnect, true, true);
            }
        }
    }
    #endregion


    #region handle command
    /// <summary>
    /// Routes each message by main id, then sub id, to its handler; whatever the id, every message
    /// is also passed to TaskUtil afterward and true is returned.
    /// </summary>
    private bool UIHandleMessage(MsgItem item) {
        switch (item.idMain) {
            case Const.WPClient_MAIN_TASK:
                switch (item.idSub) {
                    case Const.WPClient_SUB_CONNECT_STATUS:
                        OnHeartBeatMissed(item);
                        break;
                    case Const.WPClient_SUB_TASK_RESULT:
                        // 换桌的时候，若没有立刻收到切换桌子的响应，
                        // 就先收到服务端因未准备返回的清桌消息，然后再收到切换桌子的响应，
                        // 处理起来就比较麻烦了
                        // 但是目前的处理在换桌最慢时，也是能够工作的
                        OnTaskResult(item);
                        break;
                    default:
                        break;
                }
                break;
            case WpMsgs.WPS_SERVER_MSG:
                switch (item.idSub) {
                    case WpMsgs.WP_MSG_ID_HALL_USERCOMEINROOM_EX:
                        OnHallUserComeInRoomEx(item);
                        break;
                    case WpMsgs.WP_MSG_ID_USERDATA_EX_RESP:   // 获取用户信息的反馈
                        OnGetUserDataEx(item);
                        break;
                    case WpMsgs.WP_MSG_ID_HALL_USERLEFTROOM:
                        OnHallUserLeftRoom(item);
                        break;
                    case WpMsgs.WP_MSG_ID_HALL_YOULEFTROOM:
                        OnHallYouLeftRoom(item);
                        break;
                    case WpMsgs.WP_MSG_ID_HALL_USERREADY:
                        OnHallUserReady(item);
                        break;
                    case WpMsgs.WP_MSG_ID_HALL_GAMEEND:
                        OnHallEnd(item);
                        break;
                    case WpMsgs.WP_MSG_ID_ROOM_USERCHAT:
                        OnRoomChat(item);
                        break;
                    case WpMsgs.WP_MSG_ID_HALL_HINT_MSG:
                        OnHallHintMsg(item);
                        break;
                    case WpMsgs.WP_MSG_ID_HALL_HINT_MSG_EX:
                        OnHallHintMsgEx(item);
                        break;
                    case WpMsgs.WP_MSG_ID_SERVER_CUT:
                        OnServerCut(item);
                        break;
                    case WpMsgs.WP_MSG_ID_PROXY_MESSAGE:
                        OnServerMsg(item);
                        break;
                    case WpMsgs.WP_MSG_ID_HALL_COMEINROOM_FAIL:
                        OnHallComeInRoomFail(item);
                        break;
                    case WpMsgs.WP_MSG_ID_HALL_COMEINROOM_FAIL21:
                        OnHallComeInRoomFail(item);
                        break;
                    case WpMsgs.WP_MSG_ID_GAMEBEGIN_RESP:
                        OnGameBeginResp(item);
                        break;
                    case WpMsgs.WP_MSG_ID_WEALTHBOX_RESP:
                        OnWealthBoxResp(item);
                        break;
                    case WpMsgs.WP_MSG_ID_FETCH_PRISE_RESP:
                        OnFetchPriseResp(item);
                        break;
                    case WpMsgs.WP_MSG_ID_RECOVERCURY:   // 界面参数的恢复
                        OnRecoverCury(item);
                        break;
                    case WpMsgs.WP_MSG_ID_SAY_ICON_RESP:    // 魔法表情的回应
                        OnSayIconResp(item);
                        break;
                    case WpMsgs.WP_MSG_ID_SAY_ICON:         // 魔法表情的同步
                        OnSayIcon(item);
                        break;
                    case WpMsgs.WP_MSG_ID_USER_EFFECT_LIST: // 刷新自己道具
                        OnUserEffectList(item);
                        break;
                    case WpMsgs.WP_MSG_ID_HALL_UPDATEEMONEY:
                        OnUpdateScoreMoney(item);
                        break;
                    case WpMsgs.WP_MSG_ID_RESP_EXTRAINFO: {
                            OnExtraInfoResp(item);
                            break;
                        }
                    case WpMsgs.WP_MSG_ID_HALL_UPDATESPECIAL: {
                            OnHallUpdateSpecial(item);
                            break;
                        }
                }
                break;
            // Game messages carry raw bytes; each handler parses them with Utils.BytesToStruct
            // after skipping MsgHead.SIZE header bytes.
            case UpgradeMsgs.WGS_JY_UPGRADE_MSG:
                switch (item.idSub) {
                    case UpgradeMsgs.WCUpGrade_MSG_GAMEBEGIN:
                        OnMsgGameBegin(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_USERCALLCHIEF:
                        OnMsgUserCallCheif(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_DEALEND:
                        OnMsgDealEnd(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_USERFILLUPCARDS:
                        OnMsgUserFill(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_USERPLAYCARDS:
                        OnMsgPlayCards(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_BatchLittleCardsEnd:
                        OnMsgBatchLittleCardsEnd(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_USER_TRUST:
                        OnMsgUserSetTrust(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_PLAYCARDEND:
                        OnMsgPlayCardEnd(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_CLEARPLAYCARDS:
                        OnMsgClearCards(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_GAMEEND20:
                        OnMsgGameEnd(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_USERRUNAWAY20:
                        OnMsgUserRunAway(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_GAMEDATA:
                        OnMsgGameData(item);
                        break;
                    case UpgradeMsgs.WCUpGrade_MSG_SETRULE:
                        OnGameSetRule(item);
                        break;
                }
                break;
        }
        TaskUtil.HandleTaskMsgs(item);
        return true;
    }

    /// <summary>
    /// Only in match games, the money value is written to both Money and Score of every seated user
    /// with that id.
    /// </summary>
    private void OnUpdateScoreMoney(MsgItem item) {
        if (BaseConfig.Instance().IsMatchGaming) {
            var msg = (WP_WPServerUpdateScoreMoney)item.msg;
            MatchModule.Log("--WP_WPServerUpdateScoreMoney--uid=" + msg._userID + "--money=" + msg.eMoney);
            foreach (User user in Playing.users.Values) {
                if (user.userId == msg._userID) {
                    MatchModule.Log("--WP_WPServerUpdateScoreMoney--set user score--uid=" + user.userId);
                    user.Money = msg.eMoney;
                    user.Score = msg.eMoney;
                }
            }
        }
    }

    /// <summary>
    /// The local player is always 1. Others are looked up in curr_table_users (user id to {room
    /// station, sex}) and converted with getStation; unknown ids give 0.
    /// </summary>
    int GetStationFromUserId(uint userId) {
        if (userId == HallLogic.m_selfinfo.dwUserID) {
            return 1;
        } else {
            var idx = (int[])Playing.curr_table_users[userId];
            if (idx != null && idx.Length == 2) {
                return getStation(idx[0]);
            } else {
                return 0;
            }
        }
    }
    /// <summary>
    /// Ignores ids that do not map to stations 1 to 4, so only known seats get their honour
    /// updated.
    /// </summary>
    private void OnHallUpdateSpecial(MsgItem item) {
        var msg = (WP_WPServer_UpdateSpecial)item.msg;
        var station = GetStationFromUserId(msg.userID);
        if (station <= 0 || station > 4) {
            DebugManager.LogError("OnHallUpdateSpecial(), station = {0}", station);
            return;
        }

        users[station].Honor = msg.i64Honour;
    }

    /// <summary>
    /// Station 0 means the user is not at this table, so the honour value is dropped.
    /// </summary>
    private void OnExtraInfoResp(MsgItem item) {
        var msg = (WP_WPServer_RespExtraInfo)item.msg;
        var station = GetStationFromUserId(msg.userID);
        if (station == 0) {//unknow user.
            return;
        }

        users[station].Honor = msg.i64Honour;
    }
    /// <summary>
    /// 加入房间失败后，强行退出房间，重新加载房间选择界面
    /// </summary>
    /// <param name="item"></param>
    private void OnHallComeInRoomFail(MsgItem item) {
        // Hides the loading overlay, then makes the player leave the room through Quit once the
        // dialog is confirmed.
        if (m_loading != null)
            m_loading.SetActive(false);
        m_alwaysNotReady = false;
        common.ClearTask();// 其实不用清理任务队列，因为进错房间不可能有换桌任务。
        Dialog.Show("进入房间失败", Quit, true);
    }
    /// <summary>
    /// Disconnects from the hall, returns to the start scene and clears m_dialogShowing so a later
    /// disconnect can show its dialog again.
    /// </summary>
    public void OnDisconnect(bool isOk) {
        if (isOk) {
            HallModule.Singleton.Disconnect();
            Application.LoadLevel("Start");
            m_dialogShowing = false;
        }
    }
    /// <summary>
    /// After a failed table change the player goes back to room choice and the game server link is
    /// cut.
    /// </summary>
    public void OnChangeTableFail(bool isOk) {
        if (isOk) {
            m_alwaysNotReady = false;
            SceneManager.LoadAppScenes("RoomChoose");
            common.SendCutGameServer();
        }
    }


    // 心跳包丢失
    private bool m_dialogShowing = false;
    /// <summary>
    /// A hard error shows one disconnect dialog, guarded by m_dialogShowing, and the lowest signal
    /// icon. A missed heartbeat without an error only lowers the icon: sign_1 after more than one
    /// miss, sign_2 for a single miss.
    /// </summary>
    private void OnHeartBeatMissed(MsgItem item) {
        SCMDisconnectOrHeartMissed cMsg = (SCMDisconnectOrHeartMissed)item.msg;
        DebugManager.Log(">>>>>>>> HeartBeatMissed, isError={0}", cMsg.IsError);
        if (cMsg.IsError) {
            if (!m_dialogShowing) {
                m_dialogShowing = true;
                Dialog.Show("网络异常，连接已断开。请检查网络状况，恢复后请重新登录。", OnDisconnect, true);
            }
            u_signal.spriteName = "sign_0";
        } else {
            if (cMsg.Reason == SCMDisconnectOrHeartMissed.FailReason.HeartBeatMissed) {
                int n = cMsg.CountOfHeartBeatMissed;
                if (n > 1) {
                    u_signal.spriteName = "sign_1";
                } else {
                    u_signal.spriteName = "sign_2";
                }
            }
        }
    }

    /// <summary>
    /// Tints the signal icon red by 0.1 per miss (3 misses give 0.3), shows it for 3 s, then hides
    /// it.
    /// </summary>
    private IEnumerator ShowHeartBeatMissed(int cnt) {
        DebugManager.Log("=== [{0}], {1}", cnt, cnt * 0.1f);
        u_signal.color = new Color(cnt * 0.1f, 0, 0);
        u_signal.active = true;
        yield return new WaitForSeconds(3.0f);
        u_signal.active = false;
    }

    private void OnTaskResult(MsgItem item) {
        // 使用任务状态来描述任务结果
        SCMTaskResult msg = (SCMTaskResult)item.msg;
        // Only one task type is handled; every other task result is ignored.
        byte taskType = msg.TaskType;
        switch (taskType) {
            // 换桌
            case 162: {
                    // Whatever the result, the overlay hides and the ready countdown restarts;
                    // only a failure shows a dialog leading to OnChangeTableFail.
                    if (m_loading != null)
                        m_loading.SetActive(false);

                    StartClock(m_timeout_prepare);
                    if (!msg.Success) {
                        Dialog.Show("换桌失败！请重新进入房间。",
                            OnChangeTableFail, true);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Adds an arriving player at the relative station of the room station. During a table change
    /// only the local player's own entry is handled, and that entry rebuilds the whole table.
    /// </summary>
    private void OnHallUserComeInRoomEx(MsgItem item) {
        WP_WPServe_UserComeInRoomEX temp = (WP_WPServe_UserComeInRoomEX)item.msg;

        // 在换桌的过程中，可以会得到用户进入房间的消息，应该排除这样的消息
        if (temp._userID != HallLogic.m_selfinfo.dwUserID && m_changingTable) {
            return;
        }

        // Shown here only for the local player; for others ShowAvatar runs once their logo arrives
        // through getUserHead.
        DebugManager.Log("用户进房间  [{0}], {1:d3}---{2:d2}", temp._userID, temp.roomID, temp.roomStation);
        Sound.PlaySound("come");
        int direct = getStation(temp.roomStation);
        User tmpUser = new User(temp);
        tmpUser.Direct = (Oritation)direct;
        if (direct == 1) {
            tmpUser.HeadLogo = HallLogic.UserDataEx.userData.iLogo;
            ShowAvatar(tmpUser);
        }
        // Hashtable.Add throws on an existing key, so any old entry for this user is removed
        // first.
        if (curr_table_users.Contains(temp._userID)) {
            curr_table_users.Remove(temp._userID);
        }
        curr_table_users.Add(temp._userID, new int[] { temp.roomStation, temp.bSex });
        AddUser(direct, tmpUser);
        getUserHead(temp._userID);
        DebugManager.LogError(temp._userID + " - " + HallLogic.m_selfinfo.dwUserID);
        // Own entry: stops the running countdown, marks the player not ready, removes a leftover
        // ready mark and rebuilds every seat from HallLogic.table_users, then ends the table
        // change and enables the change and ready buttons.
        if (temp._userID == HallLogic.m_selfinfo.dwUserID) {
            CanBlinkBottom = Props.check(temp._userID, PropsOpType.PaiSpark);// 是自己才查询道具
            DebugManager.LogError("自己进入房间  [{0}], {1:d3}---{2:d2}", temp._userID, temp.roomID, temp.roomStation);
            StopCoroutine("CountTime");// 重置时间前先暂停倒计时进程
            ResetClock(0, m_timeout_prepare);
            HideClock();

            // Stays true until OnHallUserReady sees the local player's ready message.
            m_alwaysNotReady = true;

            if (m_lblTableIndex != null) {
                m_lblTableIndex.text = temp.roomID.ToString();
            }
            // 换桌进入前台时，会将"usercome than result"与"premessage"
            // push到消息队列中，不然可能会导致用户来不及操作。
            GameObject ok_obj = GameObject.FindGameObjectWithTag("ok");
            if (ok_obj != null)
                DestroyImmediate(ok_obj);
            ArrayList table_users = HallLogic.table_users;
            curr_table_users.Clear();
            foreach (ST_Simple_TableUser_EX t in table_users) {
                int _direct = getStation(t.byRoomStation);
                User u = new User(t);
                u.Direct = (Oritation)_direct;  // 住的方向
                u.HeadLogo = t.HeadIndex;
                if ((t.byStates & base_def.USERDATA_IAMREADY) != 0 && !GameLogic.bIsBreakReturn)
                    ShowOK((Oritation)_direct);
                curr_table_users.Add(t.userID, new int[] { t.byRoomStation, t.bSex });
                AddUser(_direct, u);
                ShowAvatar(u);
            }
            m_changingTable = false;
            EnableChangeButton();
            EnableReadyButton();
        }
    }

    #region //============Get UserData============

    /// <summary>
    /// Applies logo, VIP flag and a sex taken from the logo index (below 5 gives 0, otherwise 1;
    /// logo 3 gives 0) to the user at that station, then redraws the avatar; unknown stations are
    /// ignored.
    /// </summary>
    private void OnGetUserDataEx(MsgItem item) {
        DebugManager.Log("--------OnGetUserDataEx");
        if (m_changingTable) {
            return;
        }
        WPServer_UserData_Resp userData = (WPServer_UserData_Resp)item.msg;
        Plugin_UserData data = userData.UserData;

        var station = 1;
        if (data.dwUserId != HallLogic.m_selfinfo.dwUserID) {
            station = GetStationFromUserId(data.dwUserId);
        }
        if (Playing.users.ContainsKey(station)) {
            DebugManager.Log("显示头像位置：" + station);
            User user = Playing.users[station];
            user.Sex = (data.iLogo < 5) ? 0 : 1;
            user.HeadLogo = data.iLogo;
            user.IsVip = data.IsVip;
            ShowAvatar(user);
        }
    }

    #endregion
    /// <summary>
    /// Plays the leave animation, removes the avatar, ready mark and both user mappings, and sets
    /// round_num to 0 so the next non-match game starts at level 2.
    /// </summary>
    private void OnHallUserLeftRoom(MsgItem item) {
        if (m_changingTable) {
            // 返回true，考虑清除消息队列中的旧消息
            return;
        }
        Sound.PlaySound("run");
        WP_WPServer_UserLeftRoom temp = (WP_WPServer_UserLeftRoom)item.msg;

        int byRoomStation = GetStationFromUserId(temp._userID);
        DebugManager.LogWarning("OnHallUserLeftRoom station: " + byRoomStation);
        if (byRoomStation == 0) return;
        StartCoroutine(PlayingHelper.ShowAnimRun(GetTransform((Oritation)byRoomStation).gameObject));
        DelAvatar(GetUser(byRoomStation));
        DisapperOK(byRoomStation);
        curr_table_users.Remove(temp._userID);
        users.Remove(byRoomStation);
        // Cleared so OnMsgGameBegin treats the next game as a first round.
        round_num = 0;
    }

    /// <summary>
    /// Clears all table state first. A leave made on request returns right after, and so does a
    /// leave during a table change (besides resetting round_num); any other leave disconnects from
    /// the game server and loads room choice.
    /// </summary>
    private void OnHallYouLeftRoom(MsgItem item) {
        users.Clear();
        curr_table_users.Clear();
        okList.Clear();
        GlobalData.cutReturnData = null;
        CardObject.selectedCards.Clear();
        GameLogic.bIsBreakReturn = false;
        WPServer_YouLeftRoom Left = (WPServer_YouLeftRoom)item.msg;
        if (Left.byRequest == 1) {
            // 换桌
            return;
        }
        if (!m_changingTable) {
            common.ClearTask();  // 逻辑需要
            common.SendCutGameServer();
            SceneManager.LoadAppScenes("RoomChoose");
        } else {
            round_num = 0;
            // 换桌
        }
    }

    /// <summary>
    /// Shows the ready mark only outside dealing, calling, burying and playing, and not during a
    /// reconnect; the local player's ready message always clears m_alwaysNotReady, even when no
    /// mark is drawn.
    /// </summary>
    private void OnHallUserReady(MsgItem item) {
        if (m_changingTable) {
            return;
        }
        WPServer_HALL_UserReady temp = (WPServer_HALL_UserReady)item.msg;
        int direct = getStation(temp.userStation);
        DebugManager.LogWarning(">>> OnHallUserReady");
        DebugManager.LogWarning(">>> GameLogic.gameState={0}, bIsBreakReturn={1}",
            GameLogic.gameState, GameLogic.bIsBreakReturn);
        if (!GameLogic.bIsBreakReturn &&
            GameLogic.gameState != emGameStateUG.gsCallChief &&
            GameLogic.gameState != emGameStateUG.gsDealCard &&
            GameLogic.gameState != emGameStateUG.gsFillUpCard &&
            GameLogic.gameState != emGameStateUG.gsPlayCard) {
            DebugManager.LogWarning(">>> OnShowOK");
            User u = GetUser(direct);
            if (u != null)
                ShowOK((Oritation)direct);
        }
        if (direct == 1) {
            m_alwaysNotReady = false;
        }
    }
    /// <summary>
    /// End of a full game: back to rule setup, neutral level colours, avatars back to their start
    /// positions, table cleared and ready button shown with its countdown.
    /// </summary>
    private void OnHallEnd(MsgItem item) {
        GameLogic.gameState = emGameStateUG.gsSetRule;
        SetLevelColor(0);
        SetPreparePosition();
        Clean();
        ShowReadyButton();
    }

    /// <summary>
    /// Messages from the local player go to station 1; others are looked up by id, and an unknown
    /// sender gives station 0.
    /// </summary>
    private void OnRoomChat(MsgItem item) {
        WPServer_HALL_UserChat temp = (WPServer_HALL_UserChat)item.msg;
        int direct = 1;
        if (temp._srcUser != HallLogic.m_selfinfo.dwUserID) {
            direct = GetStationFromUserId(temp._srcUser);
        }
        ChatHelper.Singleton.ShowBubble(temp.ChatString, (DirLTRB)direct, GetTransform((Oritation)direct), this);
    }

    private void OnHallHintMsg(MsgItem item) {
        WP_WPServer_Hint_Msg temp = (WP_WPServer_Hint_Msg)item.msg;
        Dialog.ShowOnlyMessage(temp.HintString);
    }


    private void OnHallHintMsgEx(MsgItem item) {
        WP_WPServer_Hint_Msg_Ex temp = (WP_WPServer_Hint_Msg_Ex)item.msg;
        Dialog.ShowOnlyMessage(temp.HintString);
    }

    /// <summary>
    /// A main server cut shows a disconnect dialog in match games but only sets
    /// bServerCut_MainServer otherwise; any other cut shows a back-to-hall dialog outside matches,
    /// while match games only clear AlwaysNotReady.
    /// </summary>
    private void OnServerCut(MsgItem item) {
        WP_Bank_Server_Cut msg = (WP_Bank_Server_Cut)item.msg;
        if (msg.CutType == WP_Bank_Server_Cut.OP.EM_CUT_MAINSERVER) {
            if (BaseConfig.Instance().IsMatchGaming) {
                AlwaysNotReady = false;
                Dialog.Show(GameLogic.TEXT_ONSERVERCUT, OnDisconnect, true);
            } else {
                bServerCut_MainServer = true;
            }
        } else {
            if (BaseConfig.Instance().IsMatchGaming) {
                AlwaysNotReady = false;
            } else {
                Dialog.Show("断开游戏服务器,重回大厅", backToHall, true);
            }
        }
    }

    /// <summary>
    /// Dialog callback; acts only when confirmed.
    /// </summary>
    private void backToHall(bool isok) {
        if (isok) {
            SceneManager.LoadAppScenes("RoomChoose");
        }
    }

    /// <summary>
    /// The text is shown only when its server id is in HallLogic.m_serverlist; the log line is
    /// written either way.
    /// </summary>
    private void OnServerMsg(MsgItem item) {
        WPServer_Message message = (WPServer_Message)item.msg;
        String strLog = String.Format("t={0},a={1},s={2},c={3},time={4},{5}",
                          message.byChatType, message.byChatArea, message.dwServerID, "msg.Color", message.wTime, message.TextMsg);
        DebugManager.Log(strLog);
        if (HallLogic.m_serverlist.ContainsKey((ushort)message.dwServerID)) {
            Dialog.ShowOnlyMessage(message.TextMsg);
        }
    }
    #endregion

    #region 工具方法
    /// <summary>
    /// 9 -> 10     11(小王)  12(大王)      13 -> 14
    /// </summary>
    /// <param name="point"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static int ParseToOurPoint(byte point, byte type) {
        // Server point 0 is the ace (14) and other points add one, so point 1 becomes 2 and 12
        // becomes 13. Cards with the invalid colour are jokers: 0 becomes 15 and 1 becomes 16. Any
        // other joker point returns 0.
        int result = 0;
        if (type == (byte)emCOLORType.clInvalid) {
            if (point == 1) result = 16;
            else if (point == 0) result = 15;
        } else {
            if (point == 0) result = 14;
            else result = point + 1;
        }
        return result;
    }

    /// <summary>
    /// Reverse of ParseToOurPoint: 15 and 14 both map to 0, 16 to 1, and other ranks subtract one,
    /// so 10 becomes 9.
    /// </summary>
    public static byte ParseToServerPoint(int point) {
        byte result = 0;
        if (point == 15) result = 0;
        else if (point == 16) result = 1;
        else if (point == 14) result = 0;
        else result = (byte)(point - 1);
        return result;
    }
    /// <summary>
    /// Card indexes used in BITCards and CARDIndex start at 0 for rank 2, so index 0 becomes 2 and
    /// index 12 becomes 14.
    /// </summary>
    public static int ParseToOurCardPoint(int point) {
        return point + 2;
    }
    public static int ParseToServerCardPoint(int point) {
        return point - 2;
    }
    /// <summary>
    /// An unknown colour byte gives an empty string.
    /// </summary>
    public static string ParseToOurType(byte type) {
        string result = string.Empty;
        if (type == (byte)emCOLORType.clSpade) result = "spade";
        else if (type == (byte)emCOLORType.clClub) result = "club";
        else if (type == (byte)emCOLORType.clDiamond) result = "diamond";
        else if (type == (byte)emCOLORType.clHeart) result = "heart";
        else if (type == (byte)emCOLORType.clInvalid) result = "other";
        return result;
    }

    /// <summary>
    /// An unknown suit name gives 0.
    /// </summary>
    public static int ParseToServerType(string type) {
        int result = 0;
        if (type == "spade") result = (int)emCOLORType.clSpade;
        else if (type == "club") result = (int)emCOLORType.clClub;
        else if (type == "diamond") result = (int)emCOLORType.clDiamond;
        else if (type == "heart") result = (int)emCOLORType.clHeart;
        else if (type == "other") result = (int)emCOLORType.clInvalid;
        return result;
    }

    /// <summary>
    /// 将玩家的手牌转为list
    /// </summary>
    /// <param name="bcs"></param>
    public static List<Poker> BITCardsToPoker(BITCards bcs) {
        //初始化数组
        int[,] mapCards = new int[15, 4];
        // One row per rank index, 0 to 14, and one column per suit; each cell holds how many
        // copies of that card the hand has.
        for (int i = 0; i < 15; i++) {
            for (int j = 0; j < 4; j++) {
                mapCards[i, j] = 0;
            }
        }
        // Each card count is a 2-bit field, 0 to 3, read with a shift and & 3.
        int cnt = 0;
        short count = 0;
        // cards0
        if (bcs.dwCards0 != 0) {
            // dwCards0 holds the first four ranks, 8 bits per rank and 2 bits per suit: rank index
            // p and suit index m are read at shift p * 8 + m * 2, so rank 1 with suit 2 is at bit
            // 12.
            for (emCARDPoint p = emCARDPoint.cp2; p <= emCARDPoint.cp5; p++) {
                for (emCOLORType m = emCOLORType.clSpade; m < emCOLORType.clSum; m++) {
                    cnt = ((bcs.dwCards0 >> (int)p * 8 + (int)m * 2) & 3);
                    mapCards[(int)p, (int)m] = cnt;
                }
            }
        }

        // cards1
        if (bcs.dwCards1 != 0) {
            // dwCards1 holds the next four ranks, so the rank index is reduced by 4: rank 5 with
            // suit 3 is at (5 - 4) * 8 + 3 * 2 = 14.
            for (emCARDPoint p = emCARDPoint.cp6; p <= emCARDPoint.cp9; p++) {
                for (emCOLORType m = emCOLORType.clSpade; m < emCOLORType.clSum; m++) {
                    cnt = ((bcs.dwCards1 >> (((int)p - 4) * 8) + (int)m * 2) & 3);
                    mapCards[(int)p, (int)m] = cnt;
                }
            }
        }

        // cards2
        if (bcs.dwCards2 != 0) {
            // dwCards2 holds the next four ranks, with the rank index reduced by 8.
            for (emCARDPoint p = emCARDPoint.cp10; p <= emCARDPoint.cp13; p++) {
                for (emCOLORType m = emCOLORType.clSpade; m < emCOLORType.clSum; m++) {
                    cnt = ((bcs.dwCards2 >> (((int)p - 8) * 8) + (int)m * 2) & 3);
                    mapCards[(int)p, (int)m] = cnt;
                }
            }
        }

        // wCards3
        if (bcs.wCards3 != 0) {
            // The low 8 bits of wCards3 hold row 12, 2 bits per suit.
            for (emCOLORType m = emCOLORType.clSpade; m < emCOLORType.clSum; m++) {
                count = (short)((bcs.wCards3 >> (int)(m) * 2) & 3);
                mapCards[12, (int)m] = count;
            }

            // From bit 8 on, wCards3 holds one 2-bit count per joker row, cpJa to cpJb, stored
            // under the spade column.
            for (emCARDPoint p = emCARDPoint.cpJa; p <= emCARDPoint.cpJb; p++) {
                count = (short)((bcs.wCards3 >> (8 + ((int)p - (int)emCARDPoint.cpJa) * 2)) & 3);
                mapCards[(int)p, (int)emCOLORType.clSpade] = count;
            }
        }

        // Output is ordered by rank index, then suit; a count of 1 adds one Poker, 2 adds two
        // identical ones, and any other count adds none.
        List<Poker> pokers = new List<Poker>();
        for (int i = 0; i < 15; i++) {
            for (int j = 0; j < 4; j++) {
                int p = i, t = j;
                // Joker rows take emCOLORType.clSum as their type before conversion, in place of
                // the spade column they were stored under.
                if (mapCards[i, j] == 1) {
                    if (i == (int)emCARDPoint.cpJa || i == (int)emCARDPoint.cpJb) {
                        t = (int)emCOLORType.clSum;
                    }
                    pokers.Add(new Poker(ParseToOurCardPoint(p), ParseToOurType((byte)t)));

                } else if (mapCards[i, j] == 2) {
                    if (i == (int)emCARDPoint.cpJa || i == (int)emCARDPoint.cpJb) {
                        t = (int)emCOLORType.clSum;
                    }
                    pokers.Add(new Poker(ParseToOurCardPoint(p), ParseToOurType((byte)t)));
                    pokers.Add(new Poker(ParseToOurCardPoint(p), ParseToOurType((byte)t)));
                }
            }
        }
        return pokers;
    }
    /// <summary>
    /// 叫主中的卡字节转换
    /// </summary>
    /// <param name="callchief"></param>
    /// <returns></returns>
    private static List<Poker> ParseChiefToPokers(CALLChief callchief) {
        // Types from cf1 up to cf5 add one copy of the called card, cf5 up to cf9 add two, and the
        // two joker-pair types add two jokers of rank 15 or 16; any other type gives an empty
        // list.
        List<Poker> result = new List<Poker>();
        CARDIndex card = callchief.m_Card;
        if (callchief.ChiefType >= emCHIEFType.cf1 &&
            callchief.ChiefType < emCHIEFType.cf5) {
            result.Add(new Poker(ParseToOurCardPoint((int)card.PointIdx), ParseToOurType((byte)card.ColorIdx)));
        } else if (callchief.ChiefType >= emCHIEFType.cf5 &&
                    callchief.ChiefType < emCHIEFType.cf9) {
            result.Add(new Poker(ParseToOurCardPoint((int)card.PointIdx), ParseToOurType((byte)card.ColorIdx)));
            result.Add(new Poker(ParseToOurCardPoint((int)card.PointIdx), ParseToOurType((byte)card.ColorIdx)));
        } else if (callchief.ChiefType == emCHIEFType.cfJaPair) {
            result.Add(new Poker(15, "other"));
            result.Add(new Poker(15, "other"));
        } else if (callchief.ChiefType == emCHIEFType.cfJbPair) {
            result.Add(new Poker(16, "other"));
            result.Add(new Poker(16, "other"));
        }
        return result;
    }
    #endregion

    #region //============Game Handle============

    /// <summary>
    /// Starts a deal: the level resets to 2 on a non-match first round, per-game call and score
    /// state is cleared, nicknames hide, and the hand from the message is dealt by the coroutine.
    /// </summary>
    private void OnMsgGameBegin(MsgItem item) {
        DebugManager.Log("=============游戏开始===========");
        if (!BaseConfig.Instance().IsMatchGaming) {
            if (round_num == 0) {
                currentLevel = 2;
                ourPoker.text = "2";
                otherPoker.text = "2";
            }
        }
        HintBox.Show(string.Format("本局打 [ffff00]{0}", currentLevel), 3, false);
        mainColor = "other";

        HideClock();
        DisapperOK(0);
        scoreLabel.text = "0";
        CardObject.selectedCards.Clear();
        hasCalledDirect = 0;
        maxPokers.Clear();
        card1.SetActive(false);
        card2.SetActive(false);
        hasShowKoudi = false;
        GameObject[] objs = GameObject.FindGameObjectsWithTag("nickname");
        foreach (GameObject nick in objs) {
            nick.SetActive(false);
        }
        // Avatars still at their start x move into the play layout over 0.5 s, with the start
        // sound, only once per game series; after the first game they are already moved.
        if (BottomUser.gameObject.transform.localPosition.x == pos[1].x) {
            SetPlayersPosition(0.5f);
            Sound.PlaySound("begin");
        }
        // The game state comes from the message before the deal coroutine runs, since that
        // coroutine's ending reads it.
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_GameBegin obj = (CUpGrade_MY_GameBegin)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_GameBegin), MsgHead.SIZE);
        GameLogic.gameState = obj.m_GameState;
        List<Poker> pokers = new List<Poker>();
        for (int i = 0; i < obj.m_MyHandCards.Length; i++) {
            Card c = obj.m_MyHandCards[i];
            pokers.Add(new Poker(ParseToOurPoint(c.Point, c.Type), ParseToOurType(c.Type)));
        }
        // Started by name so Clean can stop it with StopCoroutine("StartMoveCard").
        StartCoroutine("StartMoveCard", pokers);
    }

    private void OnMsgUserCallCheif(MsgItem item) {
        DebugManager.Log("=============用户叫主===========");
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_UserCallCheif obj = (CUpGrade_MY_UserCallCheif)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_UserCallCheif), MsgHead.SIZE);
        CALLChief chief = obj.m_CallChief;
        CARDIndex cardIndex = chief.m_Card;
        List<Poker> list = ParseChiefToPokers(chief);
        // m_byUser is a 0-based seat, so + 1 gives the room station getStation expects.
        int direct = getStation(obj.m_byUser + 1);
        hasCalledDirect = direct;
        // An empty mainList means no call is shown yet, so a first call and a call over another
        // call play different voice lines.
        if (mainList.Count == 0) {
            Sound.PlaySound(GetUser(direct).Sex, "Call");
        } else {
            Sound.PlaySound(GetUser(direct).Sex, "ResetCall");
        }
        // Replaces the shown call with the new one, which also makes mainList.Count match this
        // call for CanCallON and CallMain.
        ShowChiefCards(list, direct);
        // After a single-card suit call: if the local player made it, every button goes off except
        // the called suit, which stays on only with two level cards in hand so it can be raised to
        // a pair. Otherwise each suit lights only when the hand holds a pair of its level card.
        if (chief.ChiefType >= emCHIEFType.cf1 && chief.ChiefType <= emCHIEFType.cf4) {   // 叫花色对
            if (direct == 1) {
                string type = ParseToOurType((byte)cardIndex.ColorIdx);
                SetCallState("spade", false);
                SetCallState("heart", false);
                SetCallState("club", false);
                SetCallState("diamond", false);
                SetOneCallState(type);
                SetCallState("other", false);
            } else {
                SetOneCallState("spade");
                SetOneCallState("heart");
                SetOneCallState("club");
                SetOneCallState("diamond");
            }
        }
        // After a pair or joker call no suit can outbid, so the suit buttons go off. No trump
        // stays off after the local player's own call or a big joker pair, and lights for others'
        // calls only when the hand holds a joker pair.
        if (chief.ChiefType >= emCHIEFType.cf5 && chief.ChiefType <= emCHIEFType.cf10) {
            SetCallState("spade", false);
            SetCallState("heart", false);
            SetCallState("club", false);
            SetCallState("diamond", false);
            if (direct == 1) {
                SetCallState("other", false);
            } else if (chief.ChiefType == emCHIEFType.cfJbPair) {
                SetCallState("other", false);
            } else if ((GetCountValue(16) == 2 || GetCountValue(15) == 2)) {    // 非本家，再次大小王时状态改变
                SetCallState("other", true);
            }
        }
    }

    /// <summary>
    /// Exactly two level cards of the suit light its button; one or none disables it.
    /// </summary>
    private void SetOneCallState(string type) {
        if (FindCardsFromList(cardList, type, currentLevel).Count == 2) {
            SetCallState(type, true);
        } else {
            SetCallState(type, false);
        }
    }

    /// <summary>
    /// Calling has ended: the trump suit and banker come from the message, the call info moves to
    /// the top bar, and either the local banker starts burying or everyone else waits for the
    /// banker.
    /// </summary>
    private void OnMsgDealEnd(MsgItem item) {
        DebugManager.Log("=============叫主结束，开始埋牌===========");
        PlayingHelper.DestroyGrabing();
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_DealEnd obj =
            (CUpGrade_MY_DealEnd)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_DealEnd), MsgHead.SIZE);
        // mainColor stays set for the whole game and is used for tips and for the lead suit.
        mainColor = ParseToOurType((byte)obj.m_ChiefColor);
        DebugManager.LogError("本次叫主花色  {0}-------当前打几：{1}", mainColor, currentLevel);

        // m_byBanker is a 0-based seat, so + 1 before getStation; the same seat is compared with
        // curr_station below without the + 1.
        int direct = getStation(obj.m_byBanker + 1);
        ShowZhuang(direct);
        if (BaseConfig.Instance().IsMatchGaming) {
            hasCalledDirect = direct;
        }
        ShowMakersState(card1, mainColor, currentLevel);
        ShowTopState(true);
        ShowCallMainState(false);
        // currentBanker is 0 only before the first banker of the series, so the level colours are
        // set once here; later updates come from game end.
        if (currentBanker == 0) { //第一次叫主设置等级
            SetLevelColor(direct);
        }
        currentBanker = direct;
        // The local banker that receives the table cards switches to burying: avatars hide, the
        // table cards join the hand with a bottom mark and two rows, and the bury panel opens with
        // a 50-second clock.
        if (HallLogic.curr_station == obj.m_byBanker && obj.m_bHaveCard == 1) {
            GameLogic.gameState = Eldeto.Upgrade.emGameStateUG.gsFillUpCard;
            List<Poker> pokers = new List<Poker>();
            foreach (Card c in obj.m_ocTableCards) {
                pokers.Add(new Poker(ParseToOurPoint(c.Point, c.Type), ParseToOurType(c.Type)));
            }
            ShowHideUsers(false);
            ShuffleCards(pokers, cardList);
            ShowBuryState();
        } else {
            // Everyone else sees a burying animation, a re-sorted single-row hand and a 50-second
            // clock while the banker buries.
            PlayingHelper.ShowBurying(gameObject, pokerPosition.y + 110);
            SortCards(cardList);
            ResetCollider(cardList);
            ResetDepth(cardList);
            CardManager.ArrangeCards(cardList, pokerPosition, GetSpaceWidth(Screen.width, cardList.Count));
            ShowClock(50, new Vector3(-150, pokerPosition.y + 110, 0));
            StartCoroutine("CountTime");
            DebugManager.LogWarning("等待庄家埋底...");
        }
    }

    /// <summary>
    /// Burying is done: the server state is taken, the local banker's hand is brought in line with
    /// the server's list of buried cards if it has not yet done so itself, and the clock moves to
    /// the first player of play.
    /// </summary>
    private void OnMsgUserFill(MsgItem item) {
        DebugManager.Log("=============庄家扣底结束===========");
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_UserFillUpCards obj =
            (CUpGrade_MY_UserFillUpCards)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_UserFillUpCards), MsgHead.SIZE);
        GameLogic.gameState = obj.m_GameState;
        // underCards is empty only when SendBuryCards did not run for this bury, so the server's
        // list rebuilds it and those cards are destroyed out of the hand.
        if (obj.m_byUser == HallLogic.curr_station && underCards.Count == 0) {
            List<Poker> pokers = new List<Poker>();
            foreach (Card c in obj.m_ocTableCards) {
                pokers.Add(new Poker(ParseToOurPoint(c.Point, c.Type), ParseToOurType(c.Type)));
            }
            RemoveBottomIcon(cardList);
            underCards.AddRange(GetListFromPokers(pokers));

            RemoveList(cardList, pokers, true);          // 客户端删掉错误的埋底牌
            ShowHideUnderCards(underCards, false);
            ShowHideUsers(true);
            HideBuryState();
            HideClock();
            ShowCheckButton(true);
            CardManager.ArrangeCards(cardList, pokerPosition, GetSpaceWidth(Screen.width, cardList.Count), cardList);
        } else {//非庄埋牌需要销毁动画
            PlayingHelper.DestroyBurying();
        }
        CardObject.selectedCards.Clear();
        // m_byNewCardTurn is a 0-based seat; ResetClock also clears that player's shown cards and
        // shows the play button if it is the local player.
        ResetClock(getStation(obj.m_byNewCardTurn + 1), GameLogic.base_time);
        EnableTouch(cardList);
        play_num = 0;
    }

    /// <summary>
    /// Applies one play result. Accepted plays update the trick and the next turn; rejected plays
    /// (wrong count, error, or a suit rule broken) give the local player a notice and the button
    /// back; a failed throw is shown first as attempted, then as forced.
    /// </summary>
    private void OnMsgPlayCards(MsgItem item) {
        // A new play hides any previous trick being viewed and shows the current one again.
        ShowPreviousCards(false);
        ShowUsersCards(true);
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_UserPlayCards obj = (CUpGrade_MY_UserPlayCards)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_UserPlayCards), MsgHead.SIZE);
        GameLogic.gameState = obj.m_GameState;

        maxplayer = obj.m_byNewMaxPlayer;
        DebugManager.Log("打牌消息：Nums=" + obj.m_byPunshNums + " m_Result=" + obj.m_Result +
            " FirstPlayer=" + getStation(obj.m_byNewFirstPlayer + 1) +
            " MaxPlayer=" + getStation(obj.m_byNewMaxPlayer + 1) +
            " m_byNewCardTurn=" + getStation(obj.m_byNewCardTurn + 1));
        // prOk and prWin are both accepted plays; play_num counts them, and 4 ends the trick.
        if (obj.m_Result == emPLAYCARDRes.prOk || obj.m_Result == emPLAYCARDRes.prWin) {
            play_num++;

            BITCards playedCards = obj.m_PlayedCards;
            List<Poker> playedPokers = BITCardsToPoker(playedCards);
            // When the player who just played is now the winner, their cards become the play
            // others must match.
            if (obj.m_byNewMaxPlayer == obj.m_byUser) {
                maxPokers.Clear();
                maxPokers.AddRange(playedPokers);
            }
            ShowOutCard(playedPokers, (Oritation)getStation(obj.m_byUser + 1));
            Sound.PlaySound("play_2");
            bool isTractor = CardPile.IsContinuePairs(playedPokers);
            if (isTractor) {
                PlayingHelper.ShowAnimTractor(gameObject);
            }
            // The first play of a trick sets the lead suit; a led level card, such as a 7 of clubs
            // when 7 is the level and hearts are trump, gives currColor = hearts.
            if (play_num == 1) {
                currColor = playedPokers[0].Number == currentLevel ? mainColor : playedPokers[0].Type;
            }
            // The local player's own accepted play removes those cards from the hand, destroying
            // them, and re-lays out what is left.
            if (HallLogic.curr_station == obj.m_byUser) {
                outCardButton.SetActive(false);
                DownCards();
                ClearMovedCards();
                RemoveList(cardList, playedPokers, true);
                CardManager.ArrangeCards(cardList, pokerPosition, GetSpaceWidth(Screen.width, cardList.Count));
            }

            // With fewer than 4 plays the trick goes on and the next player's clock starts; after
            // the fourth the clock is hidden and OnMsgClearCards starts the next trick.
            if (play_num != 4) {//battle<4
                if (getStation(obj.m_byNewCardTurn + 1) == 1) {
                    Transform t = transform.FindChild("panChat");
                    if (t != null) {
                        t.gameObject.SetActive(false);
                    }
                }
                // With one card left the local player's turn is played at once without waiting for
                // input.
                if (getStation(obj.m_byNewCardTurn + 1) == 1 && cardList.Count == 1) { // 最后一张牌自动出
                    DebugManager.LogError("自己剩一张牌时自动出牌");
                    HideClock();
                    gamemodule.SendPlayCards(GetPokersFromList(cardList));
                } else {
                    ResetClock(getStation(obj.m_byNewCardTurn + 1), GameLogic.base_time);
                    // When it is the local player's turn and nothing is picked, ShowTips
                    // preselects a suggestion that fits the winning play.
                    if (getStation(obj.m_byNewCardTurn + 1) == 1 && CardObject.selectedCards.Count == 0) {
                        ShowTips(maxPokers);
                    }
                }
            } else {
                HideClock();
            }
        } else if (obj.m_Result == emPLAYCARDRes.prNum) {
            // Count mismatch: only the player who played sees the notice and gets the play button
            // back.
            DebugManager.Log("出牌失败-------出牌数量不对");
            if (HallLogic.curr_station == obj.m_byUser) {
                StartCoroutine(PlayingHelper.ShowNotice(gameObject, pokerPosition.y));
                outCardButton.SetActive(true);
            }
        } else if (obj.m_Result == emPLAYCARDRes.prErr) {
            DebugManager.Log("出牌失败-------出牌出错");
            if (HallLogic.curr_station == obj.m_byUser) {
                StartCoroutine(PlayingHelper.ShowNotice(gameObject, pokerPosition.y));
                outCardButton.SetActive(true);
            }
        } else if (obj.m_Result == emPLAYCARDRes.prBatchLittle) {
            DebugManager.Log("出牌失败-------甩牌失败");
            // A failed throw still counts as a play, and the cards the server forced become the
            // lead and, when winning, the play to match.
            play_num++;
            // 甩牌失败也要把牌出掉
            StartCoroutine(PlayingHelper.ShowNoticeDump(gameObject, 30));
            StartCoroutine(BatchCardsFailed(obj));
            List<Poker> failedPokers = BITCardsToPoker(obj.m_PlayedCards);
            currColor = failedPokers[0].Number == currentLevel ? mainColor : failedPokers[0].Type;
            if (obj.m_byNewMaxPlayer == obj.m_byUser) {
                maxPokers.Clear();
                maxPokers.AddRange(failedPokers);
            }
            if (getStation(obj.m_byNewCardTurn + 1) == 1 && CardObject.selectedCards.Count == 0) {
                ShowTips(maxPokers);
            }
            HideClock();
        } else if (obj.m_Result == emPLAYCARDRes.prDis) {
            DebugManager.Log("出牌失败-------有主不出或有副不出");
            if (HallLogic.curr_station == obj.m_byUser) {
                StartCoroutine(PlayingHelper.ShowNotice(gameObject, pokerPosition.y));
                outCardButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Picks a suggestion helper by the winning play's shape: 1 card for singles, 2 cards as a pair
    /// or a throw, 3 always a throw, 4 or more as consecutive pairs when even and a tractor,
    /// otherwise a throw. Every returned card is then raised as selected.
    /// </summary>
    private void ShowTips(List<Poker> pokers) {
        List<GameObject> list = null;
        int length = pokers.Count;
        // Only this branch lowers the current selection first; callers run the tips only when
        // nothing is selected.
        if (length == 1) {   // 单张牌
            DebugManager.Log("提示------------------------ 单张牌");
            GameObject obj = TipManager.getOneCardTip(cardList, currColor, mainColor, currentLevel, getStation(maxplayer + 1), pokers[0].Number);
            if (obj != null) {
                DownCards();
                obj.GetComponentInChildren<CardObject>().CardSelect(true);
            }
        } else if (length == 2) {    // 2张牌
            DebugManager.Log("提示------------------------ 2张牌");
            if (CardPile.IsDouble(pokers)) {
                // The last argument is 0 when the winning player is the partner at station 3, and
                // 1 otherwise.
                list = TipManager.getDoubleCardsTip(cardList, currColor, mainColor, currentLevel, getStation(maxplayer + 1) == 3 ? 0 : 1);
            } else {
                list = TipManager.getThrowCardsTip(cardList, currColor, mainColor, currentLevel, pokers);
            }
        } else if (length == 3) {    // 3张牌
            DebugManager.Log("提示------------------------ 3张牌");
            list = TipManager.getThrowCardsTip(cardList, currColor, mainColor, currentLevel, pokers);
        } else if (length >= 4) {
            DebugManager.Log("提示------------------------ {0}张牌", length);
            // Only an even count can form consecutive pairs; 6 cards as three consecutive pairs
            // use the tractor helper.
            if (length % 2 == 0 && CardPile.IsContinuePairs(pokers)) {
                // 4张以上（必须是偶数），就有可能是连对，需要特殊处理
                list = TipManager.getContinuousPairsCardsTip(cardList, currColor, mainColor, currentLevel, length);
            } else {
                list = TipManager.getThrowCardsTip(cardList, currColor, mainColor, currentLevel, pokers);
            }
        }

        if (list != null && list.Count > 0) {
            foreach (GameObject o in list) {
                o.GetComponentInChildren<CardObject>().CardSelect(true);
            }
        }
    }

    /// <summary>
    /// Shows the cards that were tried for 1 s, then replaces them with the cards the server
    /// forced; if the local player threw, the forced cards leave the hand. The next player's clock
    /// starts last.
    /// </summary>
    IEnumerator BatchCardsFailed(CUpGrade_MY_UserPlayCards obj) {
        List<Poker> pokers = BITCardsToPoker(obj.m_PlayedCards);
        List<Poker> batchpokers = BITCardsToPoker(obj.m_PlayedBatchLittleCards);
        ShowOutCard(batchpokers, (Oritation)getStation(obj.m_byUser + 1));
        // The attempted throw stays visible for one second before the forced play replaces it.
        yield return new WaitForSeconds(1);
        User user = GetUser(getStation(obj.m_byUser + 1));
        if (user != null) user.DestroyCards();
        ShowOutCard(pokers, (Oritation)getStation(obj.m_byUser + 1));
        Sound.PlaySound("play_2");
        if (HallLogic.curr_station == obj.m_byUser) {
            ClearMovedCards();
            DownCards();
            outCardButton.SetActive(false);
            RemoveList(cardList, pokers, true);
            CardManager.ArrangeCards(cardList, pokerPosition, GetSpaceWidth(Screen.width, cardList.Count));
        }
        ResetClock(getStation(obj.m_byNewCardTurn + 1), GameLogic.base_time);
    }

    private void OnMsgBatchLittleCardsEnd(MsgItem item) {
        DebugManager.Log("=============甩牌状态结束===========");
    }

    /// <summary>
    /// Shows or removes the auto-play marker at the player's station, then re-enables the robot
    /// button's collider.
    /// </summary>
    private void OnMsgUserSetTrust(MsgItem item) {
        DebugManager.Log("=============设置托管===========");
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_UserTrust obj =
            (CUpGrade_MY_UserTrust)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_UserTrust), MsgHead.SIZE);
        DebugManager.Log("obj.m_bIsTrust :" + obj.m_bIsTrust);
        int direct = getStation(obj.m_byuser + 1);
        if (obj.m_bIsTrust == 1) {
            ShowRobot((Oritation)direct);
        } else {
            DisappearRobot(direct);
        }
        ((BoxCollider)robotButton.GetComponent(typeof(BoxCollider))).enabled = true;  // 给机器人按钮解除限制
    }

    /// <summary>
    /// The last hand of each seat is shown at its play position, indexed by 0-based seat; the local
    /// player's shown cards are moved one card height down, and the local hand is destroyed.
    /// </summary>
    private void OnMsgPlayCardEnd(MsgItem item) {
        DebugManager.Log("=============出牌结束===========");
        ShowCheckBackButton(false);
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_PlayCardEnd obj = (CUpGrade_MY_PlayCardEnd)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_PlayCardEnd), MsgHead.SIZE);
        GameLogic.gameState = obj.m_GameState;
        BITCards[] cards = obj.m_MyHandCards;
        int count = cards.Length;
        for (int i = 0; i < count; i++) {
            List<Poker> pokers = BITCardsToPoker(cards[i]);
            ShowOutCard(pokers, (Oritation)getStation(i + 1));
            DebugManager.LogError("出牌结束的数量：" + pokers.Count);
        }
        if (count > 0) {
            foreach (GameObject card in users[1].GetCards()) {// 调整自己牌的位置
                DebugManager.LogError("自己的牌：" + card.name);
                Vector3 pos = card.transform.localPosition;
                pos.y -= cardHeight;
                card.transform.localPosition = pos;
            }
        }
        HideClock();
        outCardButton.SetActive(false);
        ShowCheckButton(false);
        DownCards();
        ClearMovedCards();
        DestroyList(cardList);
    }

    /// <summary>
    /// 这个消息包含两种情况：扣底和游戏结束
    /// </summary>
    /// <param name="item"></param>
    private void OnMsgGameEnd(MsgItem item) {
        // Shows the final result: cards clear after 4 s, the banker marker moves, level texts and
        // colours update outside matches, the bottom cards are shown or a win or loss notice
        // appears, and the game state becomes gsEnd.
        DebugManager.Log("=============游戏结束===========");

        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_GameEnd20 obj = (CUpGrade_MY_GameEnd20)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_GameEnd20), MsgHead.SIZE);

        // Clearing waits 4 s so the last played cards stay visible with the result.
        StartCoroutine(ClearLastCards());
        int direct = getStation(obj.m_byBanker + 1);
        ShowZhuang(direct);

        // The banker's team shows the new level and the other team the vice point; stations 1 and
        // 3 are the local player's team.
        if (!BaseConfig.Instance().IsMatchGaming) {
            currentLevel = ParseToOurCardPoint((int)obj.m_ChiefIndex.PointIdx);
            if (direct == 1 || direct == 3) {
                ourPoker.text = CardManager.GetPokerName(currentLevel);
                otherPoker.text = CardManager.GetPokerName(ParseToOurCardPoint((int)obj.m_VicePoint));
            } else {
                otherPoker.text = CardManager.GetPokerName(currentLevel);
                ourPoker.text = CardManager.GetPokerName(ParseToOurCardPoint((int)obj.m_VicePoint));
            }
            SetLevelColor(direct);
        }
        // Players who never held the bottom cards get them built here, hidden until shown.
        if (underCards.Count == 0) {
            List<Poker> pokers = new List<Poker>();
            foreach (Card c in obj.m_ocTableCards) {
                pokers.Add(new Poker(ParseToOurPoint(c.Point, c.Type), ParseToOurType(c.Type)));
            }
            underCards.AddRange(GetListFromPokers(pokers));
            foreach (GameObject o in underCards) {
                o.SetActive(false);
            }
        }

        ShowScoreOnGameEnd(obj.m_iUpgradeScore);
        // An even banker station (2 or 4) means the other team held the bank, and the bottom cards
        // are shown with their points. The multiplier is the dig score divided by the bottom
        // points; 15 bottom points and a dig score of 60 give 4, and 0 bottom points give 0.
        if (currentBanker % 2 == 0) {
            ShowHideUnderCards(underCards, true, true);

            int underScore = GetScoreFromCards(underCards);
            StartCoroutine(PlayingHelper.ShowUnderScore(gameObject, obj.m_nDigScore, underScore == 0 ? 0 : obj.m_nDigScore / underScore, currentLevel, IsWin(obj.m_iUpgradeScore)));
        } else {
            if (!BaseConfig.Instance().IsMatchGaming) {
                if (IsWin(obj.m_iUpgradeScore)) {
                    PlayingHelper.ShowNoticeWin(gameObject, currentLevel);
                    StartCoroutine(DestroyWin(true));
                } else {
                    PlayingHelper.ShowNoticeLost(gameObject, currentLevel);
                    StartCoroutine(DestroyWin(false));
                }
            }

        }
        scoreLabel.text = obj.m_nTotalScore + "";
        GameLogic.gameState = emGameStateUG.gsEnd;
        round_num = obj.m_byroundNums;
    }

    /// <summary>
    /// Removes the win or loss notice 3 s after it was shown.
    /// </summary>
    private IEnumerator DestroyWin(bool win) {
        yield return new WaitForSeconds(3f);
        if (win) PlayingHelper.DestroyNoticeWin();
        else PlayingHelper.DestroyNoticeLost();
    }

    /// <summary>
    /// 改变打几与庄家的关系
    /// </summary>
    /// <param name="banker"></param>
    private void SetLevelColor(int banker) {
        // Highlights the banker's team: stations 1 and 3 are the local team, 2 and 4 the other,
        // and any other value (0 before the first banker) leaves both sides in the blue shade (98,
        // 175, 229) / 255.
        if (banker == 1 || banker == 3) {
            ourSprite.spriteName = "backdrop";
            otherSprite.spriteName = "backdrop2";
            ourPoker.color = Color.yellow;
            otherPoker.color = new Color(98f / 255f, 175f / 255f, 229f / 255f);
            ourLabel.color = Color.white;
            otherLabel.color = new Color(98f / 255f, 175f / 255f, 229f / 255f);
        } else if (banker == 2 || banker == 4) {
            otherSprite.spriteName = "backdrop";
            ourSprite.spriteName = "backdrop2";
            ourPoker.color = new Color(98f / 255f, 175f / 255f, 229f / 255f);
            otherPoker.color = Color.yellow;
            ourLabel.color = new Color(98f / 255f, 175f / 255f, 229f / 255f);
            otherLabel.color = Color.white;
        } else {
            otherSprite.spriteName = "backdrop2";
            ourSprite.spriteName = "backdrop2";
            ourPoker.color = new Color(98f / 255f, 175f / 255f, 229f / 255f);
            otherPoker.color = new Color(98f / 255f, 175f / 255f, 229f / 255f);
            ourLabel.color = new Color(98f / 255f, 175f / 255f, 229f / 255f);
            otherLabel.color = new Color(98f / 255f, 175f / 255f, 229f / 255f);
        }
    }

    /// <summary>
    /// Runs 4 s after game end, then destroys every shown card, the saved trick and the bottom
    /// cards.
    /// </summary>
    private IEnumerator ClearLastCards() {
        yield return new WaitForSeconds(4f);
        ClearAllCards();
        DestroyList(underCards);
    }

    /// <summary>
    /// A player ran away: the table is cleared, scores are shown, and the round count and banker
    /// reset, so the next game starts fresh.
    /// </summary>
    private void OnMsgUserRunAway(MsgItem item) {
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_UserRunAway20 obj =
            (CUpGrade_MY_UserRunAway20)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_UserRunAway20), MsgHead.SIZE);

        Clean();

        ShowScoreOnGameEnd(obj.m_roomScores.iScore);
        GameLogic.gameState = emGameStateUG.gsEnd;
        checkBackButton.SetActive(false);
        round_num = 0;
        currentBanker = 0;
    }

    /// <summary>
    /// End of a trick: the winner's station (maxplayer is a 0-based seat) is compared by parity
    /// with the banker's. With banker 1 and winner 2, 1 % 2 differs from 2 % 2, so the trick's
    /// points join the score label, which pulses when they are above zero.
    /// </summary>
    private void OnMsgClearCards(MsgItem item) {
        if (currentBanker % 2 != getStation(maxplayer + 1) % 2) {
            int addScore = GetOneCircleScore();
            scoreLabel.text = (int.Parse(scoreLabel.text) + addScore) + "";

            if (addScore != 0) {
                StartCoroutine(ScaleScore());
            }
        }
        // The trick moves to previousCards for check-back, the count resets and the winner's clock
        // starts for the next lead.
        SavePreviousCards();
        ShowPreviousCards(false);
        play_num = 0;
        if (getStation(maxplayer + 1) == 1) {
            Transform t = transform.FindChild("panChat");
            if (t != null) {
                t.gameObject.SetActive(false);
            }
        }
        ResetClock(getStation(maxplayer + 1), GameLogic.base_time);
        ShowCheckBackButton(true);
    }

    /// <summary>
    /// Sums the points of every card shown for all players in the finished trick.
    /// </summary>
    private int GetOneCircleScore() {
        int score = 0;
        foreach (User u in users.Values) {
            score += GetScoreFromCards(u.GetCards());
        }
        DebugManager.Log("这一圈得到的分数是-------" + score);
        return score;
    }

    /// <summary>
    /// Rebuilds the table after a reconnect from one full game snapshot: banker, caller, level,
    /// auto-play flags and, by game state, the hand, call cards, bottom cards and played cards.
    /// </summary>
    private void OnMsgGameData(MsgItem item) {
        DisappearReadyButton();

        DebugManager.Log("=============断线重入===========");
        GameObject[] objs = GameObject.FindGameObjectsWithTag("nickname");
        foreach (GameObject obj in objs) {
            obj.SetActive(false);
        }
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_GameData gameData =
            (CUpGrade_MY_GameData)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_GameData), MsgHead.SIZE);

        // Only the reconnect kind of snapshot is applied; other kinds only hide the ready button
        // and nicknames.
        if (gameData.m_GameDataType == emGAMEDataType.gtCutUserComeIn) {
            DebugManager.Log("断线重入状态:" + gameData.m_GameState);
            ShowCallMainState(false);
            HideClock();
            DebugManager.Log("obj.m_byBanker " + gameData.m_byBanker);
            currentBanker = getStation(gameData.m_byBanker + 1);
            // A caller value of 255 skips setting the caller.
            if (gameData.m_byCallChiefUser != 255) {
                CALLChief chief = gameData.m_CallStatus;
                hasCalledDirect = getStation(gameData.m_byCallChiefUser + 1);
                DebugManager.LogError("本次叫主： " + hasCalledDirect);
            }

            ShowZhuang(getStation(gameData.m_byBanker + 1));

            currentLevel = ParseToOurCardPoint((int)gameData.m_ChiefIndex.PointIdx);
            mainColor = ParseToOurType((byte)gameData.m_ChiefIndex.ColorIdx);

            if (currentBanker == 1 || currentBanker == 3) {
                ourPoker.text = CardManager.GetPokerName(currentLevel);
                otherPoker.text = CardManager.GetPokerName(ParseToOurCardPoint((int)gameData.m_VicePoint));
            } else {
                otherPoker.text = CardManager.GetPokerName(currentLevel);
                ourPoker.text = CardManager.GetPokerName(ParseToOurCardPoint((int)gameData.m_VicePoint));
            }
            SetLevelColor(currentBanker);

            // Restores every auto-play marker; the local player's own auto-play is turned off at
            // once.
            for (int i = 0; i < gameData.m_bIsTrust.Length; i++) {
                if (gameData.m_bIsTrust[i] == 1) {
                    ShowRobot((Oritation)getStation(i + 1));
                    if (getStation(i + 1) == 1)// 自己处于托管时，自动取消托管
                    {
                        GameModule.Singleton.SendSetTrust(0);
                    }
                }
            }
            // During dealing or calling the hand is laid out at once and the current call, if any,
            // is shown at its caller.
            if (gameData.m_GameState == emGameStateUG.gsDealCard) {
                DebugManager.Log("=============发牌状态===========");
                DealCardsAtOnce(BITCardsToPoker(gameData.m_MyHandCards));
                if (gameData.m_byCallChiefUser != 255) {
                    CALLChief chief = gameData.m_CallStatus;
                    List<Poker> pokers = ParseChiefToPokers(chief);
                    int direct = getStation(gameData.m_byCallChiefUser + 1);
                    hasCalledDirect = direct;
                    ShowChiefCards(pokers, direct);
                }
            } else if (gameData.m_GameState == emGameStateUG.gsCallChief) {
                DebugManager.Log("=============叫主状态===========");
                DealCardsAtOnce(BITCardsToPoker(gameData.m_MyHandCards));
                if (gameData.m_byCallChiefUser != 255) {
                    CALLChief chief = gameData.m_CallStatus;
                    int direct = getStation(gameData.m_byCallChiefUser + 1);
                    List<Poker> pokers = ParseChiefToPokers(chief);
                    ShowChiefCards(pokers, direct);
                }
            } else if (gameData.m_GameState == emGameStateUG.gsFillUpCard) {
                // During burying the call cards are rebuilt and shown in the top bar.
                DebugManager.Log("=============埋底状态===========");
                CALLChief chief = gameData.m_CallStatus;
                AddGameObjList(mainList, ParseChiefToPokers(chief));
                ShowTopState(true);
                List<Poker> handPokers = BITCardsToPoker(gameData.m_MyHandCards);
                // The local banker: each table card is removed once from the hand list, the rest
                // are built, and then ShuffleCards adds the table cards back with bottom marks, so
                // the burying view matches a fresh DealEnd.
                if (HallLogic.curr_station == gameData.m_byBanker) {
                    List<Poker> pokers = new List<Poker>();
                    foreach (Card card in gameData.m_ocTableCards) {
                        pokers.Add(new Poker(ParseToOurPoint(card.Point, card.Type), ParseToOurType(card.Type)));
                        // Find returns the first match, so a doubled card removes one copy per
                        // table card.
                        Poker buriedPoker = handPokers.Find(delegate(Poker poker) {
                            return poker.Number == ParseToOurPoint(card.Point, card.Type) && poker.Type == ParseToOurType(card.Type);
                        });
                        handPokers.Remove(buriedPoker);
                        DebugManager.Log("删掉手牌----" + card.Point + "   花色-----"
                            + (Poker.PokerColor)card.Type);
                    }
                    AddGameObjList(cardList, handPokers);
                    ShowHideUsers(false);
                    ShuffleCards(pokers, cardList);
                    ShowBuryState();
                } else {
                    DealCardsAtOnce(BITCardsToPoker(gameData.m_MyHandCards));
                    PlayingHelper.ShowBurying(gameObject, pokerPosition.y + 110);
                    ShowClock(50, new Vector3(-150, pokerPosition.y + 110, 0));
                    StartCoroutine("CountTime");
                    DebugManager.Log("等待庄家埋底......");
                    // gameState still holds the value from before this snapshot here, since it is
                    // only updated at the end of this method; if it is already past burying, touch
                    // is enabled and the animation removed.
                    if (GameLogic.gameState > gameData.m_GameState) {
                        EnableTouch(cardList);
                        PlayingHelper.DestroyBurying();
                    }
                }
            } else if (gameData.m_GameState == emGameStateUG.gsPlayCard) {
                DebugManager.Log("=============打牌状态===========");
                // During play the hand, call cards, score and hidden bottom cards are restored;
                // the banker gets the bottom-cards button.
                DealCardsAtOnce(BITCardsToPoker(gameData.m_MyHandCards));
                EnableTouch(cardList);
                CALLChief chief = gameData.m_CallStatus;
                AddGameObjList(mainList, ParseChiefToPokers(chief));
                ShowTopState(true);
                scoreLabel.text = gameData.m_nTotalScore + "";
                List<Poker> pokers = new List<Poker>();
                foreach (Card c in gameData.m_ocTableCards) {
                    pokers.Add(new Poker(ParseToOurPoint(c.Point, c.Type), ParseToOurType(c.Type)));
                }
                AddGameObjList(underCards, pokers);
                ShowHideUnderCards(underCards, false);
                if (currentBanker == 1) {
                    ShowCheckButton(true);
                }
                // Each seat's play in the current trick is shown; every non-empty play adds to
                // play_num, and maxPokers ends as the non-empty play of the highest seat index.
                BITCards[] playedCards = gameData.m_PlayedCards;
                for (int i = 0; i < playedCards.Length; i++) {
                    List<Poker> cs = BITCardsToPoker(playedCards[i]);
                    DebugManager.Log("playedCards :" + i + ": " + cs.Count);
                    if (cs.Count != 0) {
                        play_num++;
                        maxPokers.Clear();
                        maxPokers.AddRange(cs);
                    }
                    ShowOutCard(cs, (Oritation)getStation(i + 1));
                }
                DebugManager.Log("cut return play_num :" + play_num);
                ResetClock(getStation(gameData.m_byCardTurn + 1), GameLogic.base_time);
            } else if (gameData.m_GameState == emGameStateUG.gsEnd && gameData.m_bIsGameing == 1) {
                ShowReadyButton();
            }

            // Updated last, so the state checks above compare against the state from before the
            // reconnect.
            GameLogic.gameState = gameData.m_GameState;
        }
    }

    private double lastTime = 0;

    /// <summary>
    /// Applies the table rules: the room master sends rules when none are set outside matches,
    /// match games take the base score and level from the rule, and the end level and turn time are
    /// stored for later use.
    /// </summary>
    private void OnGameSetRule(MsgItem item) {
        byte[] bytes = (byte[])item.msg;
        CUpGrade_MY_SetRule obj =
            (CUpGrade_MY_SetRule)Utils.BytesToStruct(bytes, typeof(CUpGrade_MY_SetRule), MsgHead.SIZE);
        // m_byroomMaster is 1-based while curr_station is 0-based, hence the + 1.
        if (HallLogic.curr_station + 1 == obj.m_Rule.m_byroomMaster &&
            obj.m_Rule.RuleStatus == emRULEStatus.rsNoRule &&
            (BaseConfig.Instance().IsMatchGaming == false)) {
            GameModule.Singleton.SendGameRule();
        }

        DebugManager.LogError("基础分：" + obj.m_Rule.m_iBaseScore);

        // Match games show the base score only when it changes and use the match state as the
        // level for both teams.
        if (BaseConfig.Instance().IsMatchGaming) {
            int cb = obj.m_Rule.m_iBaseScore;
            if (baseScore != cb) {
                PALM.ShowBaseScore((uint)obj.m_Rule.m_iBaseScore);
                baseScore = cb;
            }

            currentLevel = ParseToOurCardPoint(obj.m_Rule.m_byMatchState);
            DebugManager.LogError("当前随机打 " + currentLevel);
            ourPoker.text = CardManager.GetPokerName(currentLevel);
            otherPoker.text = CardManager.GetPokerName(currentLevel);
        }

        // The end level in client ranks, compared with currentLevel by NeedReduceScore.
        GameLogic.min_to_point = ParseToOurCardPoint(obj.m_Rule.m_EndPoint);
        // Time codes 0, 1 and 2 give 15, 20 and 30 seconds per turn; any other code keeps the
        // previous base_time.
        if (obj.m_Rule.m_iBaseTime == 0)
            GameLogic.base_time = 15;
        else if (obj.m_Rule.m_iBaseTime == 1)
            GameLogic.base_time = 20;
        else if (obj.m_Rule.m_iBaseTime == 2)
            GameLogic.base_time = 30;
    }

    #region 获取游戏服务信息
    /// <summary>
    /// Only logs the game begin response; no table state changes.
    /// </summary>
    private void OnGameBeginResp(MsgItem item) {
        WPServer_GameBegin_Resp xMsg = (WPServer_GameBegin_Resp)item.msg;
        DebugManager.Log("{0},{1},{2},{3},{4}",
            xMsg.wGameID, xMsg.wRoomID, xMsg.dwServerID, xMsg.dwUserID, xMsg.iTimeLeft);
    }
    #endregion

    #region 福利信息
    /// <summary>
    /// Only logs the box response.
    /// </summary>
    private void OnWealthBoxResp(MsgItem item) {
        WPServer_WealthBoxResp xMsg = (WPServer_WealthBoxResp)item.msg;
        DebugManager.Log("{0},{1},{2},{3},{4},{5}",
            xMsg.dwUserID, xMsg.lAskID, xMsg.iCategory, xMsg.iPriseType, xMsg.iPriseNum, xMsg.iTimeRemain);
    }
    #endregion

    #region 领取福利
    /// <summary>
    /// Only logs the claim result.
    /// </summary>
    private void OnFetchPriseResp(MsgItem item) {
        WPServer_FetchPriseResp xMsg = (WPServer_FetchPriseResp)item.msg;
        DebugManager.Log("{0},{1},{2},{3},{4},{5}",
            xMsg.dwUserID, xMsg.lAskID, xMsg.iCategory, xMsg.iPriseType, xMsg.iPriseNum, xMsg.iResult);
    }
    #endregion

    // 恢复界面参数的响应包
    private void OnRecoverCury(MsgItem item) {
        // Only logs the recovered values.
        WPServer_RecoverCury xMsg = (WPServer_RecoverCury)item.msg;
        DebugManager.Log("{0},{1},{2},{3},{4}",
            xMsg.lAskID, xMsg.iValvecrny, xMsg.iCategory, xMsg.iPriseType, xMsg.iPriseNum);
    }



    // 魔法表情的发送接收相关功能，目前服务端没有返回任何信息
    private void OnSayIconResp(MsgItem item) {
        // The response is cast but not used further.
        WPServer_SayIconResp xMsg = (WPServer_SayIconResp)item.msg;
    }



    /// <summary>
    /// 表情不显示在主牌区域内, 其他地方都能显示表情
    /// </summary>
    private void OnSayIcon(MsgItem item) {
        // Logs assume curr_table_users exists; the face position depends on whether the game state
        // is at or past dealing.
        WPServer_SayIcon xMsg = (WPServer_SayIcon)item.msg;
        DebugManager.LogWarning("$$$$$$$$$ OnSayIcon {0}", curr_table_users == null ? "null" : "not_null");
        DebugManager.LogWarning("$$$$$$$$$ OnSayIcon {0}, {1}", curr_table_users.Count, curr_table_users[xMsg.dwUserID]);
        DebugManager.Log("==>state = {0}", GameLogic.gameState);
        // 主牌区域内是发牌，被动叫牌，主动叫牌，埋底，最后一轮出牌阶段的状态
        InitFaces.UpdateFacePostion(GameLogic.gameState >= emGameStateUG.gsDealCard);
        // Another player's face is shown at station - 1 as the face position; the local player's
        // own face takes no action here.
        if (xMsg.dwUserID != HallLogic.m_selfinfo.dwUserID) {
            // 其他人的表情
            int station = GetStationFromUserId(xMsg.dwUserID);
            DebugManager.LogWarning("$$$$$$$$$ station = {0}", station);
            // 直接删除上次的动画。
            PropsFace.ShowFace(transform, xMsg.iIconMainID, (InitFaces.FACE_POS)(station - 1));
        } else {
            // 自己的表情
        }
    }

    /// <summary>
    /// 显示牌标记特效
    /// </summary>
    /// <param name="oritation">方位</param>
    /// <param name="pos">出牌区域的位置</param>
    void ShowCardBlink(Oritation oritation, Vector3 pos) {
        // The highlight plays only for players holding the card-spark prop, moved to the play
        // position and restarted.
        switch (oritation) {
            case Oritation.BOTTOM:
                if (Props.check(Global.CurrentUserId_uint, PropsOpType.PaiSpark)) {
                    AnimBlinkBottom.transform.localPosition = pos;
                    AnimBlinkBottom.gameObject.SetActive(true);
                    AnimBlinkBottom.Reset();
                }
                break;
            case Oritation.RIGHT:
                if (Props.check(users[2].userId, PropsOpType.PaiSpark)) {
                    AnimBlinkRight.transform.localPosition = pos;
                    AnimBlinkRight.gameObject.SetActive(true);
                    AnimBlinkRight.Reset();
                }
                break;
            case Oritation.TOP:
                if (Props.check(users[3].userId, PropsOpType.PaiSpark)) {
                    AnimBlinkTop.transform.localPosition = pos;
                    AnimBlinkTop.gameObject.SetActive(true);
                    AnimBlinkTop.Reset();
                }
                break;
            case Oritation.LEFT:
                if (Props.check(users[4].userId, PropsOpType.PaiSpark)) {
                    AnimBlinkLeft.transform.localPosition = pos;
                    AnimBlinkLeft.gameObject.SetActive(true);
                    AnimBlinkLeft.Reset();
                }
                break;
        }
    }

    /// <summary>
    /// The effect list is cast but not used further.
    /// </summary>
    private void OnUserEffectList(MsgItem item) {
        WPServer_UserEffectList xMsg = (WPServer_UserEffectList)item.msg;
    }

    #endregion

    #region 界面方法
    /// <summary>
    /// Shows the ready panel and restarts its countdown from m_timeout_prepare.
    /// </summary>
    private void ShowReadyButton() {
        readyButton.transform.parent.gameObject.SetActive(true);
        StartClock(m_timeout_prepare);
    }

    /// <summary>
    /// Hides the whole ready panel, not just the button.
    /// </summary>
    private void DisappearReadyButton() {
        readyButton.transform.parent.gameObject.SetActive(false);
    }

    private void DisableReadyButton() {
        UIButton btn = readyButton.GetComponent<UIButton>();
        btn.isEnabled = false;
    }

    private void EnableReadyButton() {
        UIButton btn = readyButton.GetComponent<UIButton>();
        btn.isEnabled = true;
    }

    #region avatars
    /// <summary>
    /// Sets the nickname for players other than the local one and the VIP mark, then loads
    /// "Prefabs/avatar_" plus the logo number unless the current avatar's name already contains
    /// that number. The new avatar is sized to 53 by 53.
    /// </summary>
    private void ShowAvatar(User user) {
        if (user == null) {
            return;
        }
        Transform trans = GetTransform(user.Direct);
        if (user.Direct != Oritation.BOTTOM) {
            trans.FindChild("nickname").GetComponent<UILabel>().text = user.Username;
        }
        if (user.IsVip) {
            trans.FindChild("vip_bg").gameObject.SetActive(true);
        }
        DebugManager.Log("默认头像 user.Avatar-------" + user.Avatar);
        // Reusing a matching avatar avoids a second copy when both room entry and user data draw
        // the same player.
        if (user.Avatar != null) {
            if (user.Avatar.name.Contains((user.HeadLogo.ToString()))) {
                return;
            }
        }
        DebugManager.Log("加载头像-------" + user.HeadLogo);
        GameObject obj = (GameObject)Instantiate(Util.loadPrefab("Prefabs/avatar_" + user.HeadLogo));
        user.Avatar = obj;
        obj.transform.parent = trans;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        UISprite sp = obj.GetComponent<UISprite>();
        if (sp != null) {
            sp.SetDimensions(53, 53);
        }
    }
    /// <summary>
    /// Destroys the user's objects and every child whose name starts with "avatar_", then clears
    /// the VIP mark and nickname at that station.
    /// </summary>
    private void DelAvatar(User user) {
        DebugManager.Log("--------销毁头像--------");
        user.DestroyAll();
        Transform trans = GetTransform(user.Direct);
        foreach (Transform child in trans) {
            if (child.name.StartsWith("avatar_")) {
                Destroy(child.gameObject);
            }
        }
        trans.FindChild("vip_bg").gameObject.SetActive(false);
        trans.FindChild("nickname").GetComponent<UILabel>().text = string.Empty;
    }
    #endregion

    /// <summary>
    /// Moves the avatars to the in-game layout: top toward the top edge, left and right outward by
    /// 100 and up by 50, and bottom next to the hand at one card height plus 60 above the bottom
    /// poker anchor.
    /// </summary>
    private void SetPlayersPosition(float duration) {
        CardManager.addMoveTween(TopUser.gameObject,
            TopUser.localPosition.x - 100,
            Mathf.Abs(BottomPoker.localPosition.y) - 100, duration);
        CardManager.addMoveTween(LeftUser.gameObject,
            LeftUser.localPosition.x - 100,
            LeftUser.localPosition.y + 50, duration);
        CardManager.addMoveTween(RightUser.gameObject,
            RightUser.localPosition.x + 100,
            RightUser.localPosition.y + 50, duration);
        // The bottom avatar takes its x from the left avatar's current x minus 100.
        CardManager.addMoveTween(BottomUser.gameObject,
            LeftUser.localPosition.x - 100,
            BottomPoker.localPosition.y + cardHeight + 60, duration);
    }

    /// <summary>
    /// Sends all four avatars back to the positions AddPosition stored, in 0.2 s.
    /// </summary>
    private void SetPreparePosition() {
        CardManager.addMoveTween(TopUser.gameObject, pos[3].x, pos[3].y, 0.2f);
        CardManager.addMoveTween(LeftUser.gameObject, pos[4].x, pos[4].y, 0.2f);
        CardManager.addMoveTween(RightUser.gameObject, pos[2].x, pos[2].y, 0.2f);
        CardManager.addMoveTween(BottomUser.gameObject, pos[1].x, pos[1].y, 0.2f);
    }

    #region clock
    /// <summary>
    /// 只针对游戏开始前的倒计时
    /// </summary>
    private void StartClock(int second) {
        // The ready button's label doubles as the counter: it shows the start value and Timing
        // lowers it once a second, starting 0.5 s from now; cancelling first keeps only one timer.
        CancelInvoke("Timing");
        UILabel label = readyButton.transform.FindChild("Label").GetComponent<UILabel>();
        label.text = second.ToString();
        InvokeRepeating("Timing", 0.5f, 1);
    }
    /// <summary>
    /// Reads the label as a number and lowers it by one, stopping at 0: a start of 20 shows 19, 18,
    /// … 0.
    /// </summary>
    private void Timing() {
        UILabel label = readyButton.transform.FindChild("Label").GetComponent<UILabel>();
        int curr_time = int.Parse(label.text);
        if (curr_time - 1 <= 0) {
            CancelInvoke("Timing");
        }
        label.text = (curr_time - 1).ToString();
    }

    /// <summary>
    /// Resets the clock to the still sprite (the warning animation off), sets the seconds, moves it
    /// and stops any running countdown; callers start CountTime afterward.
    /// </summary>
    private void ShowClock(int second, Vector3 vect) {
        UISpriteAnimation clock_anim = clock.transform.FindChild("daojishi_anim").GetComponent<UISpriteAnimation>();
        clock_anim.enabled = false;
        clock.transform.FindChild("daojishi_anim").gameObject.SetActive(false);
        clock.transform.FindChild("daojishi").gameObject.SetActive(true);
        if (secondLabel == null) {
            secondLabel = clock.transform.FindChild("second").GetComponent<UILabel>();
        }
        secondLabel.text = second.ToString();
        clock.transform.localPosition = vect;
        clock.SetActive(true);
        StopCoroutine("CountTime");
    }

    /// <summary>
    /// Also stops the tick sound and the countdown; a missing clock object does nothing.
    /// </summary>
    private void HideClock() {
        if (clock != null) {
            clock.SetActive(false);
            Sound.StopTimeAudio();
            StopCoroutine("CountTime");
        }
    }

    // 重置时间
    private void ResetClock(int station, int second) {
        // Starting a player's turn clears their shown cards from the last trick. For the local
        // player the play button is placed above the hand and shown, with the clock 120 to its
        // left; for others the button hides and the clock goes to their play position. Station 0
        // puts the clock at the origin.
        HideClock();
        Vector3 vect = new Vector3(0, 0, 0);
        if (station != 0) {
            User user = GetUser(station);
            if (user != null) {
                user.DestroyCards();
            }
            if (station == 1) {
                Vector3 pos = outCardButton.transform.localPosition;
                pos.y = BottomPoker.localPosition.y + cardHeight + 60;
                outCardButton.transform.localPosition = pos;
                outCardButton.SetActive(true);
                vect = outCardButton.transform.localPosition;
                vect.x -= 120;
            } else {
                outCardButton.SetActive(false);
                vect = GetOutCardPosition(0, (Oritation)station);
            }
        }
        ShowClock(second, vect);
        StartCoroutine("CountTime");
    }

    /// <summary>
    /// Counts down the clock label once a second, continuing itself through SendMessage after each
    /// wait. The warning starts on the call that reads 6 while the clock is shown, and at 1 or
    /// below the clock hides and reads 0. From 15 the warning starts 9 s in.
    /// </summary>
    private IEnumerator CountTime() {   // 倒计时
        int currentSecond = int.Parse(secondLabel.text);
        if (currentSecond == 6 && clock.activeSelf) {
            Warning();
        }
        if (currentSecond <= 1) {
            secondLabel.transform.parent.gameObject.SetActive(false);
            secondLabel.text = "0";
        } else {
            secondLabel.text = (currentSecond - 1) + "";
            yield return new WaitForSeconds(1f);
            SendMessage("CountTime");
        }
    }

    /// <summary>
    /// Swaps the still clock for the animated one and plays the clock sound.
    /// </summary>
    private void Warning() {
        clock.transform.FindChild("daojishi").gameObject.SetActive(false);
        UISpriteAnimation clock_anim = clock.transform.FindChild("daojishi_anim").GetComponent<UISpriteAnimation>();
        clock_anim.enabled = true;
        clock.transform.FindChild("daojishi_anim").gameObject.SetActive(true);
        Sound.PlaySound("clock");
    }

    /// <summary>
    /// Updates the time label every 10 s as hours:minutes, both two digits, and forces a garbage
    /// collection each time.
    /// </summary>
    IEnumerator RepaintTime() {
        while (true) {
            u_lblTime.text = string.Format("{0:d2}:{1:d2}",
                System.DateTime.Now.Hour, System.DateTime.Now.Minute);
            yield return new WaitForSeconds(10);
            System.GC.Collect();
        }
    }
    #endregion

    /// <param name="direct">相对位置，1、2、3、4</param>
    private void ShowZhuang(int direct) {
        // Only one banker marker exists: the old one is destroyed before the new one is placed at
        // (17, -17) on the avatar.
        PlayingHelper.DestroyTipZhuang();
        Transform t = GetTransform((Oritation)direct);
        Vector3 vect = new Vector3(17, -17, 0);
        DebugManager.Log("============设置庄家");
        PlayingHelper.ShowTipZhuang(t.gameObject, vect);
    }

    /// <summary>
    /// Places at most one ready mark per station: 70 below the top avatar, 70 above the bottom one,
    /// and 120 inward from the left and right ones.
    /// </summary>
    private void ShowOK(Oritation station) {
        if (!okList.Contains((int)station)) {
            Vector3 vect = new Vector3(0, 0, 0);
            if (station == Oritation.TOP) {
                vect = pos[3];
                vect.y -= 70;
            } else if (station == Oritation.BOTTOM) {
                vect = pos[1];
                vect.y += 70;
            } else if (station == Oritation.LEFT) {
                vect = pos[4];
                vect.x += 120;
            } else if (station == Oritation.RIGHT) {
                vect = pos[2];
                vect.x -= 120;
            }
            GameObject obj = PlayingHelper.ShowOK(gameObject, vect);
            okList.Add((int)station, obj);
        }
    }
    /// <summary>
    /// 0 removes every ready mark; any other value removes only that station's.
    /// </summary>
    public void DisapperOK(int direct) {
        if (direct == 0) {
            foreach (GameObject obj in okList.Values) {
                GameObject.DestroyImmediate(obj);
            }
            okList.Clear();
        } else {
            GameObject.DestroyImmediate((GameObject)okList[direct]);
            okList.Remove(direct);
        }
    }

    #region robot
    /// <summary>
    /// Replaces any earlier marker with a new one and marks the user as auto-playing; the local
    /// player also gets the large marker over the hand.
    /// </summary>
    private void ShowRobot(Oritation direct) {
        User user = GetUser((int)direct);
        GameObject obj = PlayingHelper.ShowRobot(GetTransform(direct).gameObject);
        if (user.Robot != null) {
            DestroyImmediate(user.Robot);
        }
        user.Robot = obj;
        user.IsManaged = true;
        if (direct == Oritation.BOTTOM) {
            PlayingHelper.ShowMyRobot(gameObject, pokerPosition.y);
        }
    }
    /// <summary>
    /// An empty station is ignored; the local player's large marker is removed too.
    /// </summary>
    private void DisappearRobot(int station) {
        User user = GetUser(station);
        if (user == null) {
            return;
        }
        user.IsManaged = false;
        DestroyImmediate(user.Robot);
        if (station == 1) {
            PlayingHelper.DestroyRobot();
        }
    }
    #endregion

    /// <summary>
    /// Lowers every score sprite's alpha by 0.1 each 0.5 s, continuing itself through SendMessage;
    /// once any sprite reaches 0 the scores are destroyed, so from 1 this takes about ten steps,
    /// about 5 s.
    /// </summary>
    IEnumerator ChangeAlpha(GameObject obj) {
        float alpha = 1;
        foreach (GameObject scoreObj in score.ScoreList) {
            foreach (UISprite sp in scoreObj.GetComponentsInChildren<UISprite>()) {
                sp.alpha -= 0.1f;
                if (sp.alpha <= 0) {
                    alpha = 0;
                }
            }
        }
        yield return new WaitForSeconds(0.5f);
        if (alpha > 0) {
            SendMessage("ChangeAlpha", obj, SendMessageOptions.DontRequireReceiver);
        }
        if (alpha == 0) {
            score.DestroyScores();
        }
    }
    #region 主牌相关
    /// <summary>
    /// The top-bar card shows the sprite for that suit and rank.
    /// </summary>
    private void ShowMakersState(GameObject obj, string type, int value) {
        obj.SetActive(true);
        string spriteName = CardManager.GetSpriteName(type, value);
        DebugManager.Log("要显示的主牌的spritename----" + spriteName);
        obj.GetComponent<UISprite>().spriteName = spriteName;
    }

    /// <summary>
    /// Replaces the shown call cards at 0.4 scale, 20 units apart, untouchable; the local player's
    /// call sits to the right of the bottom avatar instead of at the play position.
    /// </summary>
    private void ShowChiefCards(List<Poker> pokers, int direct) {        // 显示叫主牌
        foreach (GameObject obj in mainList) {
            DestroyImmediate(obj);
        }
        mainList.Clear();
        Vector3 vect = GetOutCardPosition(pokers.Count, (Oritation)direct);
        if (direct == 1) {
            vect.x = BottomUser.localPosition.x + cardWidth * scaleSize + 20;
            vect.y = BottomUser.localPosition.y;
        }
        AddGameObjList(mainList, pokers);

        DisableTouch(mainList);
        foreach (GameObject obj in mainList) {
            obj.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        }
        CardManager.ArrangeCards(mainList, vect, 20);
    }
    /// <summary>
    /// Builds a card object for each Poker and appends it, so the list owns those objects.
    /// </summary>
    private void AddGameObjList(List<GameObject> list, List<Poker> pokers) {
        foreach (Poker poker in pokers) {
            GameObject card = initCard(poker.Type, poker.Number);
            list.Add(card);
        }
    }
    /// <summary>
    /// Adds the cards to that player's shown cards, which pile up until ResetClock or a game-end
    /// clear removes them, then lays them all out at 0.6 scale with 16 spacing. Stations with no
    /// user are skipped.
    /// </summary>
    private void ShowOutCard(List<Poker> pokers, Oritation direct) {
        if (!users.ContainsKey((int)direct)) return;
        List<GameObject> list = GetListFromPokers(pokers);
        // 将牌按照花色排序
        if (list == null || list.Count == 0) return;
        CardManager.SortColorPokers(list);
        User user = GetUser((int)direct);
        if (user != null) {
            user.AddCards(list);
        }
        DisableTouch(list);
        ResetDepth(list);
        Vector3 vect = GetOutCardPosition(list.Count, direct);
        // Repositions every shown card of the user, not only the new ones, so a forced play after
        // a failed throw lays out together.
        foreach (GameObject card in user.GetCards()) {
            card.transform.localScale = new Vector3(scaleSize, scaleSize, 1);
        }
        CardManager.ArrangeCards(user.GetCards(), vect, 16);

        // The play highlight is skipped while the previous trick is shown.
        if (!mShowPreviousCards) {
            ShowCardBlink(direct, vect);//出牌特效
        }
    }

    #region 埋牌相关
    /// <summary>
    /// The banker's table cards are built with bottom marks, added to the hand, sorted, made
    /// touchable and split into two rows for picking the eight to bury.
    /// </summary>
    private void ShuffleCards(List<Poker> pokers, List<GameObject> list) {
        List<GameObject> source = GetListFromPokers(pokers);
        foreach (GameObject obj in source) {
            AddBottomCardIcon(obj);
        }
        list.AddRange(source);

        SortCards(list);
        ResetCollider(list);
        ResetDepth(list);
        EnableTouch(list);
        TwoLineCards(list);
    }

    /// <summary>
    /// The first half of the hand sits one card height plus 40 above the second. With 33 cards the
    /// rows hold 16 and 17, both spaced by GetSpaceWidth(854, 16) = 761 / 16, about 47.6.
    /// </summary>
    private void TwoLineCards(List<GameObject> list) {
        Vector3 upperRowPosition = new Vector3(pokerPosition.x, pokerPosition.y + cardHeight + 40, pokerPosition.z);
        CardManager.ArrangeCards(cardList.GetRange(0, cardList.Count / 2),
            upperRowPosition, GetSpaceWidth(854f, list.Count / 2));
        CardManager.ArrangeCards(cardList.GetRange(cardList.Count / 2, cardList.Count - cardList.Count / 2),
            pokerPosition, GetSpaceWidth(854f, list.Count / 2));
    }

    /// <summary>
    /// Places the bury panel below the top edge and starts a 50-second clock 130 left of the
    /// reselect button.
    /// </summary>
    private void ShowBuryState() {
        buryButton.transform.parent.localPosition = new Vector3(0, Mathf.Abs(pokerPosition.y) - 30, 0);
        buryButton.transform.parent.gameObject.SetActive(true);
        Vector3 temp = reselectButton.transform.parent.transform.localPosition;
        temp.x = reselectButton.transform.localPosition.x - 130;
        ShowClock(50, temp);
        StartCoroutine("CountTime");
    }

    /// <summary>
    /// Only hides the panel; the clock and avatars are handled by callers.
    /// </summary>
    private void HideBuryState() {
        buryButton.transform.parent.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Hides all four avatars while burying so the two-row hand has room.
    /// </summary>
    private void ShowHideUsers(bool isShow) {
        TopUser.gameObject.SetActive(isShow);
        LeftUser.gameObject.SetActive(isShow);
        BottomUser.gameObject.SetActive(isShow);
        RightUser.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Shows the trump and score bars with the caller's side. One or two call cards fly to the top
    /// bar, unless reconnecting, and are copied into card1 and card2; a single call hides card2.
    /// </summary>
    private void ShowTopState(bool isShow) {
        makersState.gameObject.SetActive(isShow);
        scoresState.gameObject.SetActive(isShow);
        directLabel.text = getDirectText(hasCalledDirect);
        DebugManager.LogError("显示叫主的牌数量：" + mainList.Count);
        if (mainList.Count == 1) {
            card2.SetActive(false);
            if (!GameLogic.bIsBreakReturn) {
                PlayingHelper.AddTweenPosition(gameObject, mainList[0], new Vector3(-250, 210, 0), true);
            }
            ShowMakersState(card1, CardManager.GetPokerType(mainList[0]), CardManager.GetPokerNumber(mainList[0].name));

        } else if (mainList.Count == 2) {
            if (!GameLogic.bIsBreakReturn) {
                PlayingHelper.AddTweenPosition(gameObject, mainList[0], new Vector3(-250, 210, 0), false);
                PlayingHelper.AddTweenPosition(gameObject, mainList[1], new Vector3(-250, 210, 0), true);
            }
            ShowMakersState(card1, CardManager.GetPokerType(mainList[0]), CardManager.GetPokerNumber(mainList[0].name));
            ShowMakersState(card2, CardManager.GetPokerType(mainList[1]), CardManager.GetPokerNumber(mainList[1].name));
            card2.SetActive(true);
        }
        // On a reconnect the call cards are destroyed at once, since they were not animated.
        if (GameLogic.bIsBreakReturn) {
            DestroyList(mainList);
        }
    }

    /// <summary>
    /// Destroys the call cards at frame end and empties the list.
    /// </summary>
    private void DestroyMainList() {
        foreach (GameObject obj in mainList) {
            Destroy(obj);
        }
        mainList.Clear();
    }

    /// <summary>
    /// Maps the caller station to its label; 0 and any other unknown value give the same label as
    /// station 1.
    /// </summary>
    private string getDirectText(int d) {
        string result = string.Empty;
        switch (d) {
            case 1:
                result = "本家";
                break;
            case 2:
                result = "右家";
                break;
            case 3:
                result = "对家";
                break;
            case 4:
                result = "左家";
                break;
            default:
                result = "本家";
                break;
        }
        return result;
    }
    #endregion

    #region 按钮状态
    /// <summary>
    /// Shows or hides the bottom-cards button.
    /// </summary>
    private void ShowCheckButton(bool isShow) {
        checkButton.SetActive(isShow);
    }

    /// <summary>
    /// Places the check-back button 80 below the right avatar before showing it.
    /// </summary>
    private void ShowCheckBackButton(bool isShow) {
        if (isShow) {
            Vector3 vect = checkBackButton.transform.localPosition;
            vect.y = RightUser.localPosition.y - 80;
            checkBackButton.transform.localPosition = vect;
        }
        checkBackButton.SetActive(isShow);
    }

    /// <summary>
    /// Adds a bottom-card mark at (-22, -41) on the card, loading the poker atlas each time.
    /// </summary>
    private void AddBottomCardIcon(GameObject card) {
        UISprite sp = NGUITools.AddChild<UISprite>(card);
        sp.atlas = LoadPokerAtlas();
        sp.spriteName = "bottom_card_icon";
        sp.transform.parent = card.transform;
        // 此处修正了显示的位置，不依赖美术的显示
        sp.MakePixelPerfect();
        sp.gameObject.transform.localPosition = new Vector3(-22, -41);
    }

    /// <summary>
    /// Adds a last-card mark at (24, -41), used on the final card of a saved trick.
    /// </summary>
    private void AddLastCardIcon(GameObject card) {
        UISprite sp = NGUITools.AddChild<UISprite>(card);
        sp.atlas = LoadPokerAtlas();
        sp.spriteName = "last_card_icon";
        sp.transform.parent = card.transform;
        // 此处修正了显示的位置，不依赖美术的显示
        sp.MakePixelPerfect();
        sp.gameObject.transform.localPosition = new Vector3(24, -41);
    }

    /// <summary>
    /// Enables the change-table button.
    /// </summary>
    private void EnableChangeButton() {
        UIButton btn = changeButton.GetComponent<UIButton>();
        btn.isEnabled = true;
    }

    /// <summary>
    /// The bury button state is driven each frame by Update while burying.
    /// </summary>
    private void DisableBury() {
        UIButton btn = buryButton.GetComponent<UIButton>();
        btn.isEnabled = false;
    }

    private void EnableBury() {
        UIButton btn = buryButton.GetComponent<UIButton>();
        btn.isEnabled = true;
    }

    /// <summary>
    /// The play button state is driven each frame by Update.
    /// </summary>
    private void DisableChupai() {
        UIButton btn = outCardButton.GetComponent<UIButton>();
        btn.isEnabled = false;
    }

    private void EnableChupai() {
        UIButton btn = outCardButton.GetComponent<UIButton>();
        btn.isEnabled = true;
    }

    /// <summary>
    /// Hides or shows the bottom cards. Showing them gives the last card a bottom mark when it has
    /// exactly two children, then lays them out untouchable.
    /// </summary>
    private void ShowHideUnderCards(List<GameObject> list, bool isShow, bool lock_di = false) {
        if (list == null) return;
        if (isShow == false) {
            foreach (GameObject c in list) {
                c.SetActive(false);
            }
        } else {
            GameObject last = list[list.Count - 1];
            if (last.transform.childCount == 2) {
                AddBottomCardIcon(last);
            }

            // At game end the cards sit centred at 0.8 scale, 20 apart, with point cards raised
            // 25; otherwise they sit at (0, 50), 15 apart, at 0.6 scale.
            if (lock_di) {
                CardManager.ArrangeCards(list, new Vector3(0, 0, 0), 20);
                foreach (GameObject c in list) {
                    c.SetActive(isShow);
                    c.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    if (IsScoreCard(c)) {
                        Vector3 pos = c.transform.localPosition;
                        pos.y += 25;
                        c.transform.localPosition = pos;
                    }
                }
            } else {
                CardManager.ArrangeCards(list, new Vector3(0, 50, 0), 15);
                foreach (GameObject c in list) {
                    c.SetActive(isShow);
                    if (isShow) {
                        c.transform.localScale = new Vector3(scaleSize, scaleSize, 1);
                    }
                }
            }
            DisableTouch(list);
            ResetDepth(list);
        }
    }

    #region
    /// <summary>
    /// Destroys the trick saved before, then moves each player's shown cards toward the centre
    /// (right 100 left, top 50 down, left 100 right), marks each player's last card and keeps them
    /// as the new saved trick.
    /// </summary>
    private void SavePreviousCards() {
        foreach (List<GameObject> cards in previousCards.Values) {
            foreach (GameObject obj in cards) {
                GameObject.DestroyImmediate(obj);
            }
        }
        previousCards.Clear();
        foreach (User user in users.Values) {
            int direct = (int)user.Direct;
            List<GameObject> list = user.GetCards();
            foreach (GameObject card in list) {
                Vector3 vect = card.transform.localPosition;
                if (direct == 2) {
                    vect.x -= 100;
                }
                if (direct == 3) {
                    vect.y -= 50;
                }
                if (direct == 4) {
                    vect.x += 100;
                }
                card.transform.localPosition = vect;
            }
            if (list != null && list.Count > 0) {
                GameObject last = list[list.Count - 1];
                AddLastCardIcon(last);
            }
            ResetDepth(list);
            // A copy of the list is kept and the user's own list is cleared, so ResetClock and
            // DestroyCards no longer touch the saved cards.
            previousCards.Add(direct, new List<GameObject>(list));
            user.GetCards().Clear();
        }
    }

    /// <summary>
    /// Also records whether the saved trick is showing, which CheckBack and ShowOutCard read.
    /// </summary>
    private void ShowPreviousCards(bool isShow) {
        mShowPreviousCards = isShow;
        foreach (List<GameObject> cards in previousCards.Values) {
            foreach (GameObject card in cards) {
                card.SetActive(isShow);
            }
        }
    }

    /// <summary>
    /// Shows or hides every card currently shown for all players.
    /// </summary>
    private void ShowUsersCards(bool isShow) {
        foreach (User u in users.Values) {
            foreach (GameObject card in u.GetCards()) {
                card.SetActive(isShow);
            }
        }
    }

    /// <summary>
    /// Destroys all shown cards and the saved trick.
    /// </summary>
    private void ClearAllCards() {
        foreach (User u in users.Values) {
            u.DestroyCards();
        }
        foreach (List<GameObject> cards in previousCards.Values) {
            foreach (GameObject obj in cards) {
                Destroy(obj);
            }
        }
        previousCards.Clear();
    }

    /// <summary>
    /// Destroys one station's shown cards after 1 s.
    /// </summary>
    private IEnumerator ClearUserCards(int station) {
        yield return new WaitForSeconds(1);
        users[station].DestroyCards();
    }
    #endregion

    /// <summary>
    /// Scores arrive by absolute station and are moved to relative order for display; with
    /// curr_station 2, scores[2] (station 3) goes to newScores[0]. Other players' scores add to
    /// their totals, while the local player's total stays as it is; win, draw and loss counts
    /// update for all.
    /// </summary>
    private void ShowScoreOnGameEnd(int[] scores) {
        DebugManager.Log("本次加减分 scores:{0}, scores:{1}, scores:{2}, scores:{3}",
            scores[0], scores[1], scores[2], scores[3]);
        int[] newScores = new int[4];
        for (int station = 1; station <= 4; station++) {
            int direct = getStation(station);
            newScores[direct - 1] = scores[station - 1];
            if (!users.ContainsKey(direct)) continue;
            users[direct].Score += direct == 1 ? 0 : scores[station - 1];
            users[direct].SetWinDrawLoseNum(scores[station - 1]);
        }
        if (score != null) {
            score.DestroyScores();
        }
        score = new Score(gameObject, newScores);
        score.ShowScore();
    }

    /// <summary>
    /// getStation(1) and getStation(3) are always two stations with the local player's team parity;
    /// with curr_station 1 they are 4 and 2, so t1 = scores[3] + scores[1], the local team's
    /// points. Win means that sum beats the other team's.
    /// </summary>
    private bool IsWin(int[] scores) {
        int t1 = scores[getStation(1) - 1] + scores[getStation(3) - 1];
        int t2 = scores[getStation(2) - 1] + scores[getStation(4) - 1];
        return t1 > t2;
    }

    /// <summary>
    /// Pulses the score label for 1 s, then resets its scale to 1.
    /// </summary>
    private IEnumerator ScaleScore() {
        TweenScale scale = scoreLabel.GetComponent<TweenScale>();
        scale.enabled = true;
        yield return new WaitForSeconds(1f);
        scale.enabled = false;
        scoreLabel.transform.localScale = new Vector3(1, 1, 1);
    }
    #endregion
    #endregion

    /// <summary>
    /// Loads the poker atlas from Resources each time it is called.
    /// </summary>
    public static UIAtlas LoadPokerAtlas() {
        return Resources.Load("Atlases/Playing_Altas/poker", typeof(UIAtlas)) as UIAtlas;
    }
}
