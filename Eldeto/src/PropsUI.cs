/*
 * Runs the props window with two tabs. The props tab lists items for sale, parsed from an XML
 * price list cached in PlayerPrefs and refreshed from the server; the pack tab lists the user's
 * items from Props.MyProps. Show stores gameid, uid and tab in static fields that Start, LoadXml
 * and ParseXml read later, and the static PropsObj marks the open window for Show, reLoadPack and
 * handleMsg. Buying goes through a confirm dialog to the Android or iOS pay helper. Using an item
 * sends a request and starts a static ten-second timer that Update polls until handleMsg gets the
 * response.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Eldeto.Common;
using System.Security;
using Mono.Xml;
using System;

internal class PropsUI : MonoBehaviour {
	// HTTP接口
	public static string BASE_URL = "http://mpay.mallpay.example/pay/";

	//完整XML日志
	private const string TAG_LOG = "----------PropsUI-----------";
	//xml保存KEY
	private const string TAG_SAVE = "props_xml";
	
	#region 静态参数
	//游戏ID，用于拉取正确的渠道
	private static int gameid = 214;
	/// <summary>
	/// Copied into each PropsInfo by ParseXml.
	/// </summary>
	private static int uid    = 0;	
	/// <summary>
	/// 2 opens the window on the pack tab; any other value leaves the props tab shown. Read once in
	/// Start.
	/// </summary>
	private static int tab    = 1;
	//--------------
	//道具窗口单例
	private static GameObject PropsObj = null;	
	/// <summary>
	/// Hidden row templates, cloned once per sale entry and per pack item.
	/// </summary>
	private static GameObject TPropsItem =  null;
	private static GameObject TPackItem  =  null;
	//--------------
	private static List<PropsInfo> PropsList = new List<PropsInfo>();
	#endregion
	

	#region 参数
	//LIST 与UI的映射表
	private Dictionary<GameObject, int>  PropsListMap = new Dictionary<GameObject, int>();
	//物品列表与UI的映射表
	private Dictionary<GameObject, ItemData>  PackListMap = new Dictionary<GameObject, ItemData>();	
	#endregion
	

	#region 通用方法
	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="uid">Current user uid.</param>
	public static void Show(int gid,int uid, int tab) {		
		// PropsObj is assigned in the instance's Start. After the window is destroyed, Unity's
		// overloaded equality makes it compare equal to null, so Show can open it again.
		if(PropsObj != null){
			return;
		}
		PropsUI.gameid = gid;
		PropsUI.uid = uid;
		GameObject Obj = GameObject.Instantiate(Resources.Load("Prefabs/Props", typeof(GameObject))) as GameObject;
		Obj.transform.parent = UICamera.mainCamera.transform;
		Obj.transform.localScale = new Vector3(1, 1, 1);
		Obj.transform.localPosition = new Vector3(0, 0, -200);
		PropsUI.tab = tab;

		//添加ESC事件响应
		KeyEvent.Regist(new KeyEvent.ObjectKeyEvent() {
			obj = Obj,
			code=KeyCode.Escape,
			handle = delegate() {
				GameObject.Destroy(Obj);
				return true;
			}
		});

	}

	/// <summary>
	/// 每帧检测道具使用超时
	/// </summary>
	void Update(){
		// Polled every frame while the window exists, so the use timeout fires only while it is
		// open.
		CheckUseTimeOut ();
	}
	#endregion

	#region 初始化
	private IEnumerator Start() {

		// Clears any use timer left over from an earlier window.
		SetUseTimeCheck (false);
		
		//刷新显示
		if (tab == 2) {
			// Switching tabs this early works because OnTabClick only touches the tab sprites and
			// the two panels, not the templates.
			OnTabClick(gameObject.transform.FindChild("Top/tab/pack").gameObject);
		}
		// Takes over the Android pay result hook, which Mall.Start also assigns.
		MallAndroidHelper.ResultHandleFun = BuyResut;
		PropsObj = gameObject;
		Props.Log (TAG_LOG, "start");
		
		TPropsItem = transform.FindChild ("props/props_panel/props_item").gameObject;
		TPropsItem.SetActive(false);
		
		TPackItem = transform.FindChild ("pack/props_panel/props_item").gameObject;
		TPackItem.SetActive(false);
		
		// Pack rows need no download, so they are built before waiting on the sale list.
		InitPackList ();
		
		yield return StartCoroutine (InitProps ());		
		InitPropsListUI ();
		
		MallIOSHelper.init();
		// This later download only refreshes the cache for the next opening; the rows already
		// shown stay as they are.
		StartCoroutine (LoadXml());

	}
	
	/// <summary>
	/// State 0 is failure, 1 success, 2 shows msg as given; other values show nothing.
	/// </summary>
	private void BuyResut(int state, string msg){
		switch(state){
		case 0:
			Props.dialog(PropsDialogType.ShowMsg, "支付失败", null);
			break;
		case 1:
			Props.dialog(PropsDialogType.ShowMsg, "亲，支付成功！道具稍后到账，请注意查收哦！", null);
			break;
		case 2:
			Props.dialog(PropsDialogType.ShowMsg, msg, null);
			break;
		}
	}

	#endregion

	#region XML相关
	/// <summary>
	/// 获取保存的XML数据
	/// </summary>
	private string XML {
		get {
			return WWW.UnEscapeURL (PlayerPrefs.GetString (TAG_SAVE, string.Empty));
		}
		set {
			PlayerPrefs.SetString (TAG_SAVE, WWW.EscapeURL (value));
		}
	}

	/// <summary>
	/// 加载XML数据
	/// </summary>
	/// <returns>The xml.</returns>
	private IEnumerator LoadXml() {

		// protype=2 is always sent. On iOS the subchannel shared with Mall is added only for
		// in-app purchase, and platforms other than Android and iOS ask for the Android alipay
		// list.
		string Url = BASE_URL + "chargeinfo.aspx?&protype=2&gameid=" + gameid;

		if(Application.platform == RuntimePlatform.Android){
			Url = Url + "&systype=android&paytype=" + MallAndroidHelper.getAndroidPayType();
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			Url = Url + "&systype=ios&paytype=" + MallIOSHelper.GetPayType();
			if(MallIOSHelper.isIAP()){
				Url = Url + "&subchannel=" + Mall.IOSSubChannelID;
			}
			
		}else{
			Url += "&systype=android&paytype=alipay";
		}
		
		string xml = string.Empty;
		Props.Log (TAG_LOG, Url);
		WWW www = new WWW (Url);
		yield return www;

		if (www.error == null) {
			xml = www.text;
			Props.Log (TAG_LOG, "from www xml=" + xml);
		} else {
			Props.Log (TAG_LOG, "load xml error:error=" + www.error);
		}

		// The cache is overwritten only by a reply with at least one entry, so a failed download
		// keeps the last good list.
		List<PropsInfo> list = ParseXml (xml);
		if (list.Count > 0) {
			XML = xml;
		}
	}
	
	/// <summary>
	/// 解析XML
	/// </summary>
	/// <returns>The xml.</returns>
	/// <param name="xml">Xml.</param>
	private List<PropsInfo> ParseXml(string xml) {
		List<PropsInfo> list = new List<PropsInfo>();
		// Replies without any itemid text are rejected unparsed, giving an empty list.
		if (!xml.Contains ("itemid")) {
			Props.Log (TAG_LOG, "xml not find itemid ，not parse！");
			return list;
		}
		
		try {
			SecurityParser parse = new SecurityParser();
			parse.LoadXml (xml);
			SecurityElement se = parse.ToXml ();
			// No root attributes are read. Only uid and the item attributes are filled, with the
			// props attribute going to propsid.
			for (int i = 0, size = se.Children.Count; i < size; i++) {
				SecurityElement item = se.Children [i] as SecurityElement;
				PropsInfo info = new PropsInfo ();
				info.uid = uid;
				info.itemid = int.Parse (item.Attributes ["itemid"].ToString ());
				info.propsid = int.Parse (item.Attributes ["props"].ToString ());
				info.name = item.Attributes ["name"].ToString ();
				info.price = int.Parse (item.Attributes ["price"].ToString ());
				info.count = int.Parse (item.Attributes ["count"].ToString ());
				if (item.Attributes.ContainsKey ("expand")) {
					info.subinfo = item.Attributes ["expand"].ToString ();
				}
				list.Add (info);
			}
		} catch {
			Props.Log (TAG_LOG, "xml 解析异常");
		}
		return list;
	}
	#endregion

	#region 道具内容列表 InitProps
	private IEnumerator InitProps() {
		// The first opening waits for the download; later ones parse the cache immediately.
		if (XML.Equals (string.Empty)) {
			DebugManager.Log(TAG_LOG + "first load xml");
			yield return StartCoroutine (LoadXml ());
		}
		PropsList = ParseXml (XML);
	}
	#endregion
	
	#region 已有道具列表 UI
	/// <summary>
	/// 初始化，背包道具列表
	/// </summary>
	private void InitPackList() {
		// Pack rows are keyed by the ItemData itself, and the icon, name and description text keys
		// are all built from iItemID.
		List<ItemData> list = Props.MyProps;
		for (int i = 0, size = list.Count; i < size; i++) {
			ItemData item = list [i];
			GameObject go = Instantiate (TPackItem) as GameObject;
			UISprite icon = go.transform.FindChild ("icon").GetComponent<UISprite> ();
			icon.spriteName = GetPropsIcon (item.iItemID);
			icon.MakePixelPerfect ();
			go.transform.FindChild ("name").GetComponent<UILabel> ().text = GetPropsName (item.iItemID);
			go.transform.FindChild ("des").GetComponent<UILabel> ().text = GetEffectDes (item.iItemID);
			
			GameObject num = go.transform.FindChild ("num").gameObject;
			GameObject icon_num = go.transform.FindChild ("icon_num").gameObject;
			// A count of zero hides both the number and its icon.
			if (item.iItemNum > 0) {
				num.GetComponent<UILabel> ().text = item.iItemNum.ToString ();			
			} else {
				num.SetActive(false);
				icon_num.SetActive(false);
			}

			GameObject use = go.transform.FindChild ("use").gameObject;
			GameObject time_out = go.transform.FindChild ("time_out").gameObject;
			// iSta 0 shows the use button; any other value hides it and shows the remaining
			// validity instead.
			if (item.iSta == 0) {
				time_out.SetActive (false);
			} else {
				use.SetActive (false);				
				string text = "[ca9378]剩余有效期:[ffdd75]";

				//剩余时间需加上刷新后经过的时间补偿
				int totalTime = item.iExpireTime - (int)(Props.Timelag [1] + (System.DateTime.Now.Ticks - Props.Timelag [0]) / 10000000L);
				//算时间
				int totalDay = totalTime / (24 * 60 * 60);
				int totalHour = totalTime / (60 * 60);
				int totalMin = totalTime / 60;
				// totalTime is in seconds: iExpireTime minus Timelag[1] plus the whole seconds
				// elapsed since the tick count in Timelag[0], at ten million ticks per second.
				// Only the largest whole unit is shown: 90000 gives 1天, 7200 gives 2小时, 150 gives
				// 2分, 30 gives 小于1分, and zero or less gives 已过期.
				if (totalDay > 0) {
					text += totalDay + "天";
				} else if (totalHour > 0) {
					text += totalHour + "小时";
				} else if (totalMin > 0) {
					text += totalMin + "分";
				} else if (totalTime > 0) {
					text += "小于1分";
				} else {
					text += "已过期";
				}
				
				time_out.GetComponent<UILabel>().text = text;
			}
			//如果是特殊的道具搞不了
			if(Props.ItemList.ContainsKey(item.iItemID) && Props.ItemList[item.iItemID].iCanOpt == 1){
				use.SetActive (false);				
			}
			go.transform.parent = TPackItem.transform.parent;
			go.transform.localScale = new Vector3 (1, 1, 1);
			Vector3 vec = TPackItem.transform.localPosition;
			int index = list.IndexOf (item);
			// Rows stack 85 units downward from the template, by position in Props.MyProps.
			vec.y = vec.y - index * 85;
			go.transform.localPosition = vec;
			PackListMap.Add (go, item);
			go.SetActive (true);
		}

		//更新可见区域
		NGUITools.AddWidgetCollider (transform.FindChild("pack/props_panel").gameObject);
		//更新显示
		gameObject.transform.FindChild ("pack/tip").gameObject.SetActive (list.Count == 0);
	}

	/// <summary>
	/// 更新 道具列表
	/// </summary>
	public static void reLoadPack() {
		// Does nothing while the window is not open.
		if (PropsObj == null) {
			return;
		}
		PropsUI unit = PropsObj.GetComponent<PropsUI>();
		// Old rows are destroyed and the map cleared first, so the rebuilt rows do not sit over
		// the previous ones.
		foreach (GameObject go in unit.PackListMap.Keys) {
			Destroy (go);
		}
		unit.PackListMap.Clear ();
		unit.InitPackList ();
	}

	/// <summary>
	/// 使用按钮点击事件
	/// </summary>
	/// <param name="obj">Object.</param>
	private void UseButClick(GameObject obj) {		
		// The clicked button's parent is the row key. Confirming sends the use request for iItemID
		// with two zero arguments.
		ItemData item = PackListMap [obj.transform.parent.gameObject];
		Props.dialog (PropsDialogType.UseConfirm, "确定要使用“" + GetPropsName (item.iItemID) + "”道具吗？", delegate(bool state) {
			if(state){
				Props.Log(TAG_LOG, "use+" + GetPropsName (item.iItemID));
				PropsMsgSend.SEND_MSG_USE_ITEM_REQ (item.iItemID, 0, 0);
				// Started only after sending; handleMsg or CheckUseTimeOut clears it.
				SetUseTimeCheck(true);
			}
		});
	}
	#endregion

	#region 道具列表UI
	
	/// <summary>
	/// 初始化AllProp
	/// </summary>
	private void InitPropsListUI() {
		// Icons and descriptions are looked up by propsid, and the description key also includes
		// the count.
		foreach (PropsInfo info in PropsList) {
			GameObject go = Instantiate(TPropsItem) as GameObject;
			UISprite icon = go.transform.FindChild ("icon").GetComponent<UISprite> ();
			icon.spriteName = GetPropsIcon (info.propsid);
			icon.MakePixelPerfect ();
			go.transform.FindChild ("name").GetComponent<UILabel> ().text = info.name;
			go.transform.FindChild ("des").GetComponent<UILabel> ().text = GetPropsDes(info.propsid, info.count);
			
			Transform t1 = go.transform.FindChild ("price/p1");
			Transform t2 = go.transform.FindChild ("price/p2");
			Transform t3 = go.transform.FindChild ("price/p3");
 			// Uses the same three-digit padding as the shop: 8 becomes 118 with p1 and p2 hidden,
 			// so only p3 shows 8.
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
			go.transform.parent = TPropsItem.transform.parent;
			go.transform.localScale = new Vector3(1,1,1);
			Vector3 vec = TPropsItem.transform.localPosition;
			// Rows stack 85 units down, and the index is kept in PropsListMap for buy.
			int index = PropsList.IndexOf(info);
			vec.y = vec.y - index * 85;
			go.transform.localPosition = vec;
			PropsListMap.Add(go, index);
			go.SetActive(true);
		}
		//更新可见区域
		NGUITools.AddWidgetCollider (transform.FindChild("props/props_panel").gameObject);
		// The tip stays visible only when nothing is for sale.
		if (PropsList.Count > 0) {
			gameObject.transform.FindChild ("props/tip").gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// 点击购买
	/// </summary>
	/// <param name="obj">Object.</param>
	private void buy(GameObject obj) {
		// The confirm dialog shows the price and name; the purchase starts only on confirm, and
		// only on Android or iOS.
		PropsInfo info = PropsList[PropsListMap[obj.transform.parent.gameObject]];
		Props.dialog (PropsDialogType.BuyConfirm, "你想以￥" + info.price + "的价格购买“" + info.name + "”吗？", delegate(bool state) {
			if(state){
				Props.Log(TAG_LOG, "buy info=" + info.ToString());
				if(Application.platform == RuntimePlatform.Android){
					MallAndroidHelper.buy(gameObject, info);
				}else if(Application.platform == RuntimePlatform.IPhonePlayer){
					MallIOSHelper.buy(info);
				}
			}
		});
		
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

	#region 界面操作
	//关闭道具窗口
	private void OnBack() {
		Destroy (gameObject);
	}
	//引类TAB点击	
	private void OnTabClick(GameObject obj) {
		// Exactly one tab sprite is drawn as selected. Any name other than pack leaves the props
		// panel visible.
		SetTabState ("pack", obj.name.Equals ("pack"));
		SetTabState ("props", obj.name.Equals ("props"));

		transform.FindChild ("props").gameObject.SetActive (!obj.name.Equals ("pack"));
		transform.FindChild ("pack").gameObject.SetActive (obj.name.Equals ("pack"));
		// Colliders for both panels are rebuilt after switching which panel is active.
		NGUITools.AddWidgetCollider (transform.FindChild("props/props_panel").gameObject);
		NGUITools.AddWidgetCollider (transform.FindChild("pack/props_panel").gameObject);
	}
	//引类TAB状态切换	
	private void SetTabState(string name, bool state) {
		UISprite sprite = transform.FindChild ("Top/tab/" + name).GetComponent<UISprite> ();
		// The selected tab uses the _up sprite, e.g. but_pack_up; MakePixelPerfect resizes to the
		// new sprite.
		sprite.spriteName = "but_" + name + (state ? "_up" : "_down");
		sprite.MakePixelPerfect ();
	}
	
	#endregion

	#region 文字工具
	//道具id图片
	private string GetPropsIcon(int propsId) {
		return Props.GetText ("props_icon_" + propsId);
	}
	//道具名称
	private string GetPropsName(int propsId) {
		return Props.GetText ("props_name_" + propsId);
	}
	//道具描述
	private string GetPropsDes(int propsId, int num) {
		// The description key includes the count: propsid 3 with count 10 gives props_des_3_10.
		return Props.GetText ("props_des_" + propsId + "_" + num);
	}
	//道具效应描述
	private string GetEffectDes(int effectId) {
		return Props.GetText ("effect_des_" + effectId);
	}
	#endregion
	
	#region 道具使用时间
	
	/// <summary>
	/// Static entry for server messages, ignored while the window is closed. Only
	/// WPServer_UseItemResp is handled, and an iResult of 0 means success.
	/// </summary>
	public static void handleMsg(object obj) {
		if (PropsObj == null) {
			return;
		}
		Type t = obj.GetType();

		if (t == typeof(WPServer_UseItemResp)) {
			SetUseTimeCheck (false);
			WPServer_UseItemResp resp = (WPServer_UseItemResp) obj;
			if (resp.iResult != 0) {
				Props.dialog (PropsDialogType.ShowMsg, "道具使用失败!", null);
			} else {
				Props.dialog (PropsDialogType.ShowMsg, "道具使用成功!", null);
			}
		}
	}
	
	//----------------
	static long _UsePropsTime = 0;
	
	/// <summary>
	/// _UsePropsTime 0 means no use request is pending; otherwise it holds the DateTime ticks at
	/// sending.
	/// </summary>
	private static void SetUseTimeCheck(bool state) {
		if (state) {
			_UsePropsTime = System.DateTime.Now.Ticks;
		} else {
			_UsePropsTime = 0;
		}
	}
	//--------------
	private static void CheckUseTimeOut() {
		// 100000000 ticks is ten seconds. The timer is cleared before the message, so it appears
		// once per request.
		if (_UsePropsTime != 0 && (System.DateTime.Now.Ticks - _UsePropsTime > 100000000L)) {
			SetUseTimeCheck(false);			
			Props.dialog (PropsDialogType.ShowMsg, "网络有点不给力，请稍后再试!", null);
		}
	}
	#endregion
	
}
