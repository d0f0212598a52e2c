/*
 * Holds one card as a face number, a suit string and an optional scene GameObject, with plain
 * settable properties and no checks.
 */
using UnityEngine;


public class Poker  {
	
	/// <summary>
	/// PokerColor and PokerType list the same five suits, one as enum values and the other as
	/// lowercase strings.
	/// </summary>
	public enum PokerColor {SAPDE, HEART, CLUB, DIAMOND, OTHER};
	public static class PokerType{
		public const string SPADE = "spade";
		public const string HEART = "heart";
		public const string CLUB = "club";
		public const string DIAMOND = "diamond";
		public const string OTHER = "other";
	};
	//牌面大小
	private int number;
	//牌面花色
	private string type;
	
	private GameObject card;
	
	public Poker(){}
	
	public Poker(int num, string type){
		this.number = num;
		this.type = type;
	}
	
	public int Number{
		get {return this.number;}
		set { this.number = value;}
	}
	
	public string Type{
		get {return this.type;}
		set {this.type = value;}
	}
	
	public GameObject Card{
		get{ return this.card;}
		set{ this.card = value; }
	}
}
