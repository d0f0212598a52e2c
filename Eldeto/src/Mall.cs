/*
 * Shows the coin shop window. Show instantiates the prefab once, Close tears it down, and the
 * static isShow and self track the open instance. On Start the goods list is parsed from XML
 * cached in PlayerPrefs; it is downloaded first only when the cache is empty. Each entry then
 * becomes a cloned row, and a second download runs in the background that only rewrites the cache
 * for the next opening. A row's buy click hands its GoodsInfo to the Android or iOS pay helper,
 * and results are shown by BuyResut.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using Eldeto.Common;
using Mono.Xml;

public class Mall : MonoBehaviour {

	/// <summary>
	/// Sent as the subchannel query value, only for iOS in-app purchase requests, here and in
	/// PropsUI.LoadXml.
	/// </summary>
	public  static string IOSSubChannelID = "solravan.1";	
	public static string PAY_BASE_URL = "http://account.mallpay.example/chthnew/phone/";
	
	//完整XML日志
	private const string TAG_LOG = "----------MALL-----------\n";
	//ANDROID，IOS使用不同的保存路径
	private static string mTAG_SAVE;
	/// <summary>
	/// PlayerPrefs key for the cached goods XML, built once and kept in the static field: the
	/// prefix plus the current pay type, or notype off Android and iOS, so each pay type keeps its
	/// own cached list.
	/// </summary>
	private string TAG_SAVE{
		get{
			if(mTAG_SAVE != null){
				return mTAG_SAVE;
			}
			string str = "mall_xml_";
			if(Application.platform == RuntimePlatform.Android){
				str += MallAndroidHelper.getAndroidPayType();
			}else if(Application.platform == RuntimePlatform.IPhonePlayer){
				str += MallIOSHelper.GetPayType();
			}else{
				str += "notype";
			}
			mTAG_SAVE = str;
			
			return mTAG_SAVE;
		}
	}

	/// <summary>
	/// True from Show until Close or OnDestroy; Show returns early while it is set.
	/// </summary>
	public static  bool isShow = false;
	/// <summary>
	/// The open window's GameObject, assigned in Start and destroyed by the static Close.
	/// </summary>
	public static GameObject self;
	//--------------
	private List<GoodsInfo> GoodsList = new List<GoodsInfo>();
	/// <summary>
	/// Maps each cloned goods row to its index in GoodsList so buy can find the entry behind a
	/// click.
	/// </summary>
	private Dictionary<GameObject, int> GoodsMap = new Dictionary<GameObject, int>();

	/// <summary>
	/// Sent in the request URL and copied into every parsed GoodsInfo.
	/// </summary>
	private int sortid = 338;
	private int codepayid;
	
	//游戏ID，用于拉取正确的渠道
	private int gameid;

	private GameObject rawGoodsObj;

	
	/// <summary>
	/// Order matters: the row template must be found and hidden before InitGoodsUi clones it, and
	/// InitGoods must finish so GoodsList is filled. The LoadXml started at the end only rewrites
	/// the cache; rows already built are not refreshed.
	/// </summary>
	private IEnumerator Start() {
		gameid = GlobalData.GAME_ID;
		// Android pay results are routed to this window; PropsUI.Start assigns the same hook, so
		// the last window started receives them.
		MallAndroidHelper.ResultHandleFun = BuyResut;
		self = gameObject;
		DebugManager.Log(TAG_LOG + "start");
		rawGoodsObj = transform.FindChild("main/goods_panel/raw_goods").gameObject;
		rawGoodsObj.SetActive(false);
		
		transform.FindChild("Top/content/money").GetComponent<UILabel>().text = GlobalData.CurrentUser.Coin.ToString();
		yield return StartCoroutine(InitGoods());
		InitGoodsUi();
		
		MallIOSHelper.init();

		StartCoroutine(LoadXml());
	}

	/// <summary>
	/// State 0 is failure, 1 success, 2 shows the message text as given; any other state shows
	/// nothing.
	/// </summary>
	private  void BuyResut(int state, string msg){
		switch(state){
		case 0:
			Dialog.Show("充值失败", delegate(bool isOk) {}, true);
			break;
		case 1:
			Dialog.Show("亲，充值成功！金币稍后到账，请注意查收哦！", delegate(bool isOk) {}, true);
			break;
		case 2:
			Dialog.Show(msg, delegate{}, true);
			break;
		}
	}

	private void OnBack(){
		Close();
	}

	/// <summary>
	/// Static so the window can be closed without a reference; the iOS helper is released before
	/// the object is destroyed.
	/// </summary>
	public static void Close(){
		MallIOSHelper.release();
		GameObject.Destroy(self);
		Mall.isShow = false;
		StatisticsUtil.LoadAppScenes ("Mall","RoomChoose");
	}
	/// <summary>
	/// The prefab is parented under the UI camera; self is set later by the new instance's Start.
	/// </summary>
	public static void Show() {
		if (isShow) {
			return;
		}
		GameObject Obj = Instantiate (Resources.Load ("Prefabs/Mall", typeof(GameObject))) as GameObject;
		Obj.transform.parent = UICamera.mainCamera.transform;
	    Obj.transform.localScale = new Vector3(1, 1, 1);
		Obj.transform.localPosition = new Vector3(0.5f,0, -200);
		isShow = true;
		StatisticsUtil.LoadAppScenes ("RoomChoose","Mall");
	}

	/// <summary>
	/// Keeps isShow false when the window is destroyed without going through Close, so Show can
	/// open it again.
	/// </summary>
	void OnDestroy() {
		isShow = false;
	}

	#region XML相关

	/// <summary>
	/// 获取保存的XML数据
	/// </summary>
	public string XML {
		// The cache holds the XML URL-escaped; a missing key yields an empty string, which
		// InitGoods treats as no cache.
		get {
			return WWW.UnEscapeURL (PlayerPrefs.GetString (TAG_SAVE, string.Empty));
		}
		set {
			PlayerPrefs.SetString (TAG_SAVE, WWW.EscapeURL (value));
		}
	}

	#endregion

	#region 道具内容初始化

	/// <summary>
	/// On first run the download is awaited so the list is not empty; otherwise the cached copy is
	/// parsed at once.
	/// </summary>
	private IEnumerator InitGoods() {
		if (XML.Equals (string.Empty)) {
			DebugManager.Log(TAG_LOG + "first load xml");
			yield return StartCoroutine (LoadXml ());
		}
		GoodsList = ParseXml (XML);		
	}
	
	/// <summary>
	/// 加载XML数据
	/// </summary>
	/// <returns>The xml.</returns>
	private IEnumerator LoadXml() {
		// The request is built from sortid, gameid and platform fields; on Android checkNewUrl may
		// then replace the whole URL.
		string Url = PAY_BASE_URL + "chargeinfo.aspx?sortid=" + sortid + "&gameid=" + gameid;
		
		if(Application.platform == RuntimePlatform.Android){
			Url = Url + "&systype=android&paytype=" + MallAndroidHelper.getAndroidPayType();
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			Url = Url + "&systype=ios&paytype=" + MallIOSHelper.GetPayType();
			
			if(MallIOSHelper.isIAP()){
				Url = Url + "&protype=2" + "&subchannel=" + IOSSubChannelID;
				DebugManager.Log("----------+++++++++++=============url=" + Url);
			}
			
		}else{
			Url += "&systype=ios&paytype=alipay";
		}
		
		//有些支付渠道不能从此接口进去,用android特有的新xml接口
		Url = checkNewUrl(Url);
		
		DebugManager.Log(TAG_LOG, Url);
		
		string xml = string.Empty;
		WWW www = new WWW (Url);
		yield return www;

		if (www.error == null) {
			xml = www.text;
			DebugManager.Log(TAG_LOG + "from www xml=" + xml);
		} else {
			DebugManager.Log(TAG_LOG + "load xml error:error=" + www.error);
		}

		// The download is cached only when it parses into at least one entry, so a failed request
		// or bad reply leaves the last good list in place.
		List<GoodsInfo> list = ParseXml (xml);
		if (list.Count > 0) {
			XML = xml;
		}
	}
	
	/// <summary>
	/// On Android, every pay type other than alipay, mobilemm and anzhi gets a different endpoint
	/// carrying only systype, paytype and gameid, without sortid. Other platforms keep the URL
	/// unchanged.
	/// </summary>
	private string checkNewUrl(string Url) {
		if(Application.platform == RuntimePlatform.Android){
			string paytype = MallAndroidHelper.getAndroidPayType();
			
			bool isNew = paytype.Equals("alipay") || paytype.Equals("mobilemm") || paytype.Equals("anzhi");
			if(!isNew){
				return "http://mpay.mallpay.example/pay/chargeinfo.aspx?systype=android&paytype="+paytype + "&gameid=" + gameid;
			}
		}
		return Url;
	}

	/// <summary>
	/// 解析XML
	/// </summary>
	/// <returns>The xml.</returns>
	/// <param name="xml">Xml.</param>
	private List<GoodsInfo> ParseXml(string xml) {
		List<GoodsInfo> list = new List<GoodsInfo>();
		// A reply without the codepayid text is rejected before parsing, returning an empty list.
		if (!xml.Contains("codepayid")) {
			DebugManager.LogErr(TAG_LOG + "xml not find codepayid ，not parse！");
			return list;
		}

		try {
			SecurityParser parse = new SecurityParser();
			parse.LoadXml(xml);
			SecurityElement se = parse.ToXml();
			// This local gameid comes from the root element and shadows the field; it is the value
			// each GoodsInfo receives.
			int gameid = int.Parse(se.Attributes["gameid"].ToString());
			codepayid = int.Parse(se.Attributes["codepayid"].ToString());
			
			for (int i = 0, size = se.Children.Count; i < size; i++) {
				SecurityElement item = se.Children[i] as SecurityElement;
				GoodsInfo info = new GoodsInfo();
				info.uid = GlobalData.CurrentUser.Uid;
				info.sortid = sortid;
				info.codepayid = codepayid;
				info.gameid = gameid;
				info.itemid = int.Parse(item.Attributes["itemid"].ToString());
				info.name = item.Attributes["name"].ToString();
				info.price = int.Parse(item.Attributes["price"].ToString());
				// Only the attribute value 1 marks an item as hot.
				info.hot = item.Attributes["hot"].ToString().Equals("1");
				info.rate = item.Attributes["rate"].ToString();
				info.count = int.Parse(item.Attributes["count"].ToString());
				// expand is optional; subinfo stays unset when it is absent.
				if ( item.Attributes.ContainsKey("expand")) {
					info.subinfo =  item.Attributes["expand"].ToString();
				}
				list.Add(info);
			}
		} catch {
			DebugManager.LogErr(TAG_LOG + "xml 解析异常");
		}

		return list;
	}
	#endregion

	#region UI操作
	
	/// <summary>
	/// 初始化UI显示
	/// </summary>
	private void InitGoodsUi() {
		for (int i = 0, size = GoodsList.Count; i < size; i++) {
			GoodsInfo info = GoodsList[i];
			GameObject go = Instantiate(rawGoodsObj) as GameObject;
			go.transform.FindChild("number").GetComponent<UILabel>().text = info.name;
			go.transform.FindChild("info").GetComponent<UILabel>().text = info.rate;
			
			//根据价格分四档
			int goldIndex = info.price / 10;
			// Price picks one of four gold icons by tens: 6 gives index 0 and icon_gold1, 25 gives
			// icon_gold3, and 100 or more clamps to icon_gold4.
			if(info.price < 10){
				goldIndex = 0;
			}
			if(goldIndex > 3){
				goldIndex = 3;
			}
			go.transform.FindChild ("gold").GetComponent<UISprite>().spriteName = "icon_gold" + (goldIndex + 1);
			//热销
			go.transform.FindChild ("price/hot").gameObject.SetActive(info.hot);
			//价格
			Transform t1 = go.transform.FindChild ("price/p1");
			Transform t2 = go.transform.FindChild ("price/p2");
			Transform t3 = go.transform.FindChild ("price/p3");
 			// Price is drawn as three digit sprites, with small prices padded to three digits and
 			// leading sprites hidden. For example, 5 becomes 115 with p1 and p2 hidden, so p3
 			// shows 5; 45 becomes 145 with p1 hidden, showing 4 and 5; 250 shows 2, 5, 0.
 			int _price    = info.price;
			if (info.price < 10) {
				t1.gameObject.SetActive (false);
				t2.gameObject.SetActive (false);
				_price += 10;
			}
			if (info.price < 100) {
				t1.gameObject.SetActive (false);
				_price += 100;
			}
			t1.GetComponent<UISprite>().spriteName = _price.ToString ()[0].ToString();
			t2.GetComponent<UISprite>().spriteName = _price.ToString ()[1].ToString();
			t3.GetComponent<UISprite>().spriteName = _price.ToString ()[2].ToString();
			
			//显示定位
			go.transform.parent = rawGoodsObj.transform.parent;
			go.transform.localScale = new Vector3(1,1,1);
			Vector3 vec = rawGoodsObj.transform.localPosition;
			// Rows stack 85 units downward from the template's position, and the same index is
			// stored in GoodsMap.
			int index = GoodsList.IndexOf(info);
			vec.y = vec.y - index * 85;
			go.transform.localPosition = vec;
			GoodsMap.Add(go, index);
			go.SetActive(true);
		}
		//更新可见区域
		NGUITools.AddWidgetCollider (transform.FindChild("main/goods_panel").gameObject);
		// The tip stays visible only when there are no goods.
		if (GoodsList.Count > 0) {
			gameObject.transform.FindChild ("tip").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 点击购买
	/// </summary>
	/// <param name="obj">Object.</param>
	private void buy(GameObject obj) {
		
		// Visitors and users whose HasModifyInitialPW is empty are sent to the ModifyInfo scene
		// instead of buying, unless IsOtherPlatform is true, in which case they go on to the
		// purchase.
		if (GlobalData.CurrentUser.IsVisitor () || string.IsNullOrEmpty (SelfUserInfo.HasModifyInitialPW)) {
			
			if(!GlobalData.IsOtherPlatform()){
				
				Dialog.show (TextManager.Get ("mall_notallow"),delegate(bool isOk) {
					if (isOk) {
						Register.isFromConnecting = false;
						Register.deleteRegisterSceneCacheData();
						SceneManager.LoadScenes("ModifyInfo");
					} else {}
				},null, "btn_fillinfo_right", "btn_go_on", true);
				return;
				
			}
			
		}
		
		
		// The clicked button's parent is the cloned row, which is the GoodsMap key. On platforms
		// other than Android and iOS nothing is bought.
		GoodsInfo info = GoodsList [GoodsMap [obj.transform.parent.gameObject]];
		if(Application.platform == RuntimePlatform.Android){
			MallAndroidHelper.buy(this.gameObject, info);
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			DebugManager.Log("----ios--mall---info=" + info.ToString());
			MallIOSHelper.buy(info);
		}
		
	}

	#endregion

	#region Android特有
	/// <summary>
	/// Android支付插件回调
	/// </summary>
	/// <param name="str">String.</param>
	private void AndroidCallBack(string str) {
		MallAndroidHelper.callBack(str);
	}
	#endregion
}
