/*
 * Holds one player's display data (name, score, money, seat direction, win/lose counters) together
 * with the scene objects that belong to that player: avatar, robot and played cards. It can be
 * built from plain values or from two server user records. During a match those records take the
 * score from Money instead of iScore. The counter methods keep the total in step with wins and
 * losses, and winRate formats wins against that total. DestroyAll and DestroyCards destroy the
 * owned GameObjects immediately.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Eldeto.Common;


public class User
{
	private string username;

	private int score;

	private long mHonor;

	int money;
	
	int gameMoney;
	
	private int sex;

	private GameObject avatar;

	private Oritation direct;

	/// <summary>
	/// -1 is the default before any card count has been assigned.
	/// </summary>
	private int cardNumber = -1;
	/// <summary>
	/// Holds only the most recent batch of played cards, because AddCards destroys the previous
	/// batch first.
	/// </summary>
	private List<GameObject> outCards = new List<GameObject> ();
	
	private GameObject robot;
	
	/// <summary>
	/// Only stored and exposed here; nothing in this class reads it.
	/// </summary>
	private bool isManaged = false;
	
	/// <summary>
	/// These three counters are kept separately; draws raise only dwTotalNum, so wins plus losses
	/// can be less than the total.
	/// </summary>
	private uint dwWinNum;		// 赢的盘数
	private uint dwLoseNum;		// 输的盘数
	private uint dwTotalNum;	// 总共的盘数
	
	private int headlogo;		// 头像id
	bool isVip;//vip标识
	
	public uint userId{
		get{ return m_userId; }
	}

    private uint m_userId;

	public string winRate{
		// A total of 0 is replaced by 1 to avoid dividing by zero, so a new player shows "0%". For
		// 1 win out of 3 games, 100/3 rounds to 33.33 and the result is "33.33%".
		get{ return string.Format("{0}%",Math.Round(dwWinNum*100.0f/((dwTotalNum == 0) ? 1 : dwTotalNum),2)); }
	}

	public void SetWinNum() {
		dwWinNum++;
		dwTotalNum++;
	}
	public void SetLoseNum() {
		dwLoseNum++;
		dwTotalNum++;
	}
	public void SetDrawNum() {
		dwTotalNum++;
	}
	
	/// <summary>
	/// A positive score counts as a win, a negative score as a loss and zero as a draw; each case
	/// adds one to the total.
	/// </summary>
	public void SetWinDrawLoseNum(int score)
	{
		if(score>0)
			this.SetWinNum();
		else if(score<0)
			this.SetLoseNum();
		else if(score==0)
			this.SetDrawNum();
		
	}
	
	/// <summary>
	/// Destroys the previous cards before adding the new ones, so the list never mixes two batches.
	/// </summary>
	public void AddCards(List<GameObject> list) {
		this.DestroyCards ();
		this.outCards.AddRange (list);
	}

	public List<GameObject> GetCards() {
		return this.outCards;
	}

	public void DestroyCards() {
		// Returns early on null or empty so that Clear and the loop are skipped.
		if (this.outCards == null || this.outCards.Count == 0) {
			return;
		}
		foreach (GameObject card in this.outCards) {
			// DestroyImmediate removes the objects in the same frame, before the list is cleared.
			UnityEngine.Object.DestroyImmediate(card);
		}
		this.outCards.Clear ();
	}
	
	public void DestroyAll() {
		this.username = String.Empty;
		// Avatar and robot are destroyed but their fields are not reset.
		UnityEngine.Object.DestroyImmediate(this.avatar);
		UnityEngine.Object.DestroyImmediate(this.robot);
		this.DestroyCards ();
	}
	
	public string Username {
		get {
			return username;
		}
		set {
			username=value;
		}
	}

	public int Score {
		get {
			return score;
		}
		set {
			score = value;
		}
	}

    public long Honor
    {
        get {
            return mHonor;
        }
        set {
            mHonor = value;
        }
    }
	
	
	public int Money {
		get {
			return money;
		}
		set {
			money = value;
		}
	}
	
	public int GameMoney {
		get {
			return gameMoney;
		}
		set {
			gameMoney = value;
		}
	}

	public string WinRate {
		get {
			// Same value as winRate, through a Pascal-case name.
			return winRate;
		}
	}

	public Oritation Direct {
		get {
			return direct;
		}
		set {
			direct = value;
		}
	}

	public int CardNumber {
		get {
			return cardNumber;
		}
		set {
			cardNumber = value;
		}
	}

	public int Sex{
		get{return sex;}
		set{sex=value;}
	}
	
	public GameObject Avatar{
		get{return avatar;}
		set{avatar=value;}
	}
	
	public GameObject Robot{
		get{return robot;}
		set{robot=value;}
	}
	
	public bool IsManaged{
		get{return isManaged;}
		set{isManaged=value;}
	}
	
	public uint WinNum
	{
		get { return dwWinNum; }
		set { dwWinNum = value; }
	}
	
	public uint LoseNum
	{
		get { return dwLoseNum; }
		set { dwLoseNum = value; }
	}
	public uint TotalNum
	{
		get { return dwTotalNum; }
		set { dwTotalNum = value; }
	}
	public int HeadLogo
	{
		get { return headlogo; }
		set { headlogo = value; }
	}
	public bool IsVip//vip标识
	{
		get { return isVip; }
		set { isVip = value; }
	}
	public User() {
	}
	
	public User (string username, int sex, int direct)
	{
		this.username=username;
		this.sex=sex;
		// The integer is cast to Oritation without a range check, so out-of-range values pass
		// through unchanged.
		this.direct = (Oritation)direct;
	}
	
	public User (string username, int sex, int score, int direct)
	{
		this.username=username;
		this.sex=sex;
		this.score=score;
		this.direct = (Oritation)direct;
	}
	
	public User (ST_Simple_TableUser_EX user) 
	{
		this.username = user.NickName;
		// bSex is stored as given; Sound.PlaySound treats 0 as the female variant.
		this.sex = user.bSex;
		//只有比赛时显示比赛分
		if (Eldeto.Game.PublicModule.Match.MatchData.IsMatchGaming)
		{
			this.score = user.Money;
		}
		else
		{
			this.score = user.iScore;
		}

		//得分
		this.dwWinNum = user.dwWinNum;
		this.dwLoseNum = user.dwLoseNum;
		this.dwTotalNum = user.dwTotalNum;
		// userId is only set by the two server-record constructors; the other constructors leave
		// it at 0.
		this.m_userId = user.userID;
		this.mHonor = user.i64Honour;
	}
	
	public User (WP_WPServe_UserComeInRoomEX user)
	{
		this.username = user.NickName;
		this.sex = user.bSex;
		//只有比赛时显示比赛分
		if (Eldeto.Game.PublicModule.Match.MatchData.IsMatchGaming)
		{
			this.score = user.Money;
		}
		else
		{
			this.score = user.iScore;
		}
		//得分
		this.dwWinNum = user.dwWinNum;
		this.dwLoseNum = user.dwLoseNum;
		this.dwTotalNum = user.dwTotalNum;
		this.m_userId = user._userID;
		this.mHonor = user.i64Honour;
	}
	
}
