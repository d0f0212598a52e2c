/*
 * Loads the VIP level list and shares it through the static VipInfoList. Awake fills it from the
 * local data cache. Start registers HandleMsgs and then either requests the full VIP and shop
 * config or, if data is already present, reports the cached list and asks for current config
 * versions. HandleMsgs stores the partial replies; the vip shop reply starts WaitMergeVipList,
 * which waits for all four parts, joins them into ItemInfo records, publishes them, saves both
 * versions in PlayerPrefs and rewrites the cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Eldeto.Common;

public class VipDataManager : MonoBehaviour
{

    /// <summary>
    /// 信息列表
    /// </summary>
    public static ItemInfo[] VipInfoList = null;

    /// <summary>
    /// Vip下载版本
    /// </summary>
    static int VipReqVersion
    {
        // -1 marks that no merge has been saved yet.
        get { return PlayerPrefs.GetInt("VipReqVersion", -1); }
        set { PlayerPrefs.SetInt("VipReqVersion", value); }
    }

    /// <summary>
    /// 商城下载版本
    /// </summary>
    public static int ShopReqVersion
    {
        get { return PlayerPrefs.GetInt("ShopReqVersion", -1); }
        private set
        {
            PlayerPrefs.SetInt("ShopReqVersion", value);
        }
    }

    /// <summary>
    /// 接收列表完成
    /// </summary>
    public Action<ItemInfo[]> OnReceiveVipList;

    const string CacheKey = "VipInfoList_NewJson";
    private List<VIPClassRight> ClassRightItems;
    private List<VIPRight> RightItems;
    private List<VIPCard> CardItems;
    private List<ShopUnit> VipItems;
    /// <summary>
    /// Both start at -1, and HandleMsgs compares them with the stored versions only after both have
    /// been set from server replies.
    /// </summary>
    private int m_VipVersion = -1;
    private int m_ShopVersion = -1;

    void Awake()
    {
        if (VipInfoList == null)
        {
            // Consulted only when no earlier instance has already set the static list.
            VipConfigDataCache cache = DataCache.Get<VipConfigDataCache>(CacheKey);
            if (cache != null)
            {
                VipInfoList = cache.Items;
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        CommModule.Singleton.RegUiMsgHandler(HandleMsgs);
        if (VipInfoList == null)
        {
            Log("VipDataManager--Start--VipInfoList == null--To ReqConfigData()");
            ReqConfigData();
        }
        else
        {
            Log("VipDataManager--Start--VipInfoList != null--Has data---VipReqVersion=" + VipReqVersion+"--ShopReqVersion="+ShopReqVersion);
            if (OnReceiveVipList != null)
            {
                OnReceiveVipList(VipInfoList);
            }
            // The version replies come back to HandleMsgs, which requests the config again when
            // either version differs from the stored one.
            CommModule.ReqVersionConfig(ENUM_VERSION_CONFIG.vip, VipReqVersion);
            CommModule.ReqVersionConfig(ENUM_VERSION_CONFIG.shop, ShopReqVersion);
        }
    }

    public static int GetDiscount(RightTypes right)
    {
        // Reads only the first list entry. A missing or empty list, or a right type other than the
        // two discounts, gives 100.
        var result = 100;//默认返回百分之百
        if (VipInfoList == null || VipInfoList.Length == 0)
        {
            return result;
        }
        if (right == RightTypes.PropDiscount)
        {
            result = VipInfoList[0].PropDiscount;
        }
        else if (right == RightTypes.JettonDiscount)
        {
            result = VipInfoList[0].JettonDiscount;
        }
        return result;
    }

    /// <summary>
    /// 请求配置数据
    /// </summary>
    private void ReqConfigData()
    {
        CommModule.ReqVIPConfig(0, 0);
        // The replies arrive as separate messages that HandleMsgs collects.
        CommModule.ReqShopConfig(ENUM_SHOP_TYPE.vip, 0, conn.TGID);
    }

    protected bool HandleMsgs(MsgItem item)
    {
        // Returns false in every branch, including for messages it handled.
        if (item.idMain != (int)ENUM_MSG_CONFIG.WP_CONFIG_MAIN)
        {
            return false;
        }
        if (item.idSub == (int)ENUM_CFG_CHILD_MSG.CHILD_SERVERVER)
        {
            WPServer_ConfigVersionResp resp = (WPServer_ConfigVersionResp)item.msg;
            Log("WPServer_ConfigVersionResp--" + resp.ToString());
            if (resp.ConfigVerType == ENUM_VERSION_CONFIG.shop)
            {
                m_ShopVersion = resp.iServerVer;
            }
            else if (resp.ConfigVerType == ENUM_VERSION_CONFIG.vip)
            {
                m_VipVersion = resp.iServerVer;
            }
            // Example: with stored vip 5 and shop 7, replies of vip 6 and shop 7 make the vip
            // version differ, so the full config is requested again. Nothing is compared until
            // both replies are in.
            if (m_VipVersion >= 0 && m_ShopVersion >= 0)
            {
                if (VipReqVersion != m_VipVersion || ShopReqVersion != m_ShopVersion)
                {
                    ReqConfigData();
                }
            }
        }
        else if (item.idSub == (int)ENUM_CFG_CHILD_MSG.CHILD_CLASSRIGHT)
        {
            WPServer_ConfigVIPClassRightInfo resp = (WPServer_ConfigVIPClassRightInfo)item.msg;
            Log("WPServer_ConfigVIPClassRightInfo--" + resp.ToString());
            ClassRightItems = resp.Items;
        }
        else if (item.idSub == (int)ENUM_CFG_CHILD_MSG.CHILD_VIPRIGHT)
        {
            WPServer_ConfigVIPRightInfo resp = (WPServer_ConfigVIPRightInfo)item.msg;
            Log("WPServer_ConfigVIPRightInfo--" + resp.ToString());
            RightItems = resp.Items;
        }
        else if (item.idSub == (int)ENUM_CFG_CHILD_MSG.CHILD_VIPCARD)
        {
            WPServer_ConfigVIPCardInfo resp = (WPServer_ConfigVIPCardInfo)item.msg;
            Log("WPServer_ConfigVIPCardInfo--" + resp.ToString());
            CardItems = resp.Items;
            // The card reply also carries the vip version that is saved after the merge.
            m_VipVersion= resp.iVer;
        }
        else if (item.idSub == (int)ENUM_CFG_CHILD_MSG.CHILD_SHOP)
        {
            WPServer_ShopConfigInfo resp = (WPServer_ShopConfigInfo)item.msg;
            Log("WPServer_ShopConfigInfo--" + resp.ToString());
            if (resp.ShopType == ENUM_SHOP_TYPE.vip)
            {
                m_ShopVersion = resp.iVer;
                VipItems = resp.Items;
                // Only the vip shop list starts a merge; the other parts may arrive before or
                // after it.
                StartCoroutine(WaitMergeVipList());
            }
        }
        
        return false;
    }

    /// <summary>
    /// 等待合并数据
    /// </summary>
    private IEnumerator WaitMergeVipList()
    {
        // Polls every 0.3 seconds until all four lists are non-null. The lists are cleared after a
        // merge, so a later merge needs a full fresh set.
        while(VipItems == null || CardItems == null || ClassRightItems == null || RightItems == null)
        {
            yield return new WaitForSeconds(0.3f);
        }

        // Lookup tables keyed by id; when an id repeats, the last entry is kept.
        var idMapClassRgihtIcon = new Dictionary<int, string>();
        for (int i = 0; i < ClassRightItems.Count; i++)
        {
            idMapClassRgihtIcon[ClassRightItems[i].classRightID] = ClassRightItems[i].UrlPic;
        }
        var idMapVipRight = new Dictionary<int, VIPRight>();
        for (int i = 0; i < RightItems.Count; i++)
        {
            idMapVipRight[RightItems[i].rightID] = RightItems[i];
        }
        var idMapCards = new Dictionary<int, VIPCard>();
        for (int i = 0; i < CardItems.Count; i++)
        {
            idMapCards[CardItems[i].cardID] = CardItems[i];
        }
        var vipList = new ItemInfo[VipItems.Count];
        for (int i = 0; i < vipList.Length; i++)
        {
            ItemInfo info = new ItemInfo();
            info.Id = VipItems[i].id;//这个ID是购买时使用的ID
            info.GoodsId = VipItems[i].goodsId;//这个id在Vip中使用
            info.Name = VipItems[i].Name;
            info.IconUrl = VipItems[i].UrlPic;
            info.Price = VipItems[i].payPrice;
            // The indexers need a card for every goodsId and an icon for every class right id on
            // that card; otherwise KeyNotFoundException stops the coroutine.
            var card = idMapCards[VipItems[i].goodsId];
            var classRightIds = card.UnitData.ClassRight;
            info.ClassRightIcons = new string[classRightIds.Length];
            for (int j = 0; j < classRightIds.Length; j++)
			{
                info.ClassRightIcons[j] = idMapClassRgihtIcon[classRightIds[j]];
			}
            var rigthIds = card.UnitData.VipRight;
            // Only rights of the two discount types change the defaults of 100; if a card lists
            // two rights of one type, the later one wins.
            if (rigthIds!=null&&rigthIds.Length>0)
            {
                for (int j = 0; j < rigthIds.Length; j++)
			    {
			        var r = idMapVipRight[rigthIds[j]];
                    if (r.rightType == (byte)RightTypes.PropDiscount)
                    {
                        info.PropDiscount = r.valnum;
                    }
                    else if (r.rightType == (byte)RightTypes.JettonDiscount)
                    {
                        info.JettonDiscount = r.valnum;
                    }
                }
            }
            vipList[i] = info;
        }

        VipInfoList = vipList;
        // Versions are saved only after a full merge, so an unfinished download still differs at
        // the next version check and is requested again.
        VipReqVersion = m_VipVersion;
        ShopReqVersion = m_ShopVersion;
        if (OnReceiveVipList != null)
        {
            OnReceiveVipList(vipList);
        }

        ClassRightItems = null;
        RightItems = null;
        CardItems = null;
        VipItems = null;
        Log("Get Vip data success--Now to cache");
        // This cached copy is what Awake loads on the next start.
        DataCache.Set(CacheKey, new VipConfigDataCache(VipInfoList));
        yield return null;
    }

    [Serializable]
    public class ItemInfo
    {
        public int Id;
        public int GoodsId;
        public string Name;
        public string IconUrl;
        public int Price;
        public string[] ClassRightIcons;
        public int PropDiscount=100;
        public int JettonDiscount=100;
    }

    public enum RightTypes : byte
    {
        PropDiscount=3,
        /// <summary>
        /// JettonDiscount takes the next value, 4; these byte values are compared with each right's
        /// rightType.
        /// </summary>
        JettonDiscount
    }


    /// <summary>
    /// Converts the list to and from the protobuf VipConfigCache for DataCache. SetBytes returns
    /// false when the bytes do not deserialize, leaving Items unchanged.
    /// </summary>
    public class VipConfigDataCache : DataCacheSerialize
    {
        public ItemInfo[] Items;
        public VipConfigDataCache() { }
        public VipConfigDataCache(ItemInfo[] list)
        {
            this.Items = list;
        }
        public override byte[] GetBytes()
        {
            var cache = new PB.Cache.VipConfigCache();
            foreach (var item in Items)
            {
                var c = new PB.Cache.VipConfigItem();
                c.Id = item.Id;
                c.GoodsId = item.GoodsId;
                c.Name = item.Name;
                c.Price = item.Price;
                c.IconUrl = item.IconUrl;
                c.JettonDiscount = item.JettonDiscount;
                c.PropDiscount = item.PropDiscount;
                foreach (var icon in item.ClassRightIcons)
                {
                    c.ClassRightIcons.Add(icon);
                }
                cache.Items.Add(c);
            }
            return ProtobufHelper.Serialize(cache);
        }
        public override bool SetBytes(byte[] bytes)
        {
            var cache = ProtobufHelper.Deserialize<PB.Cache.VipConfigCache>(bytes);
            if (cache == null)
            {
                return false;
            }
            List<ItemInfo> list = new List<ItemInfo>();
            foreach (var item in cache.Items)
            {
                var info = new ItemInfo();
                info.Id = item.Id;
                info.GoodsId = item.GoodsId;
                info.Name = item.Name;
                info.Price = item.Price;
                info.IconUrl = item.IconUrl;
                info.JettonDiscount = item.JettonDiscount;
                info.PropDiscount = item.PropDiscount;
                info.ClassRightIcons = item.ClassRightIcons.ToArray();
                list.Add(info);
            }
            Items = list.ToArray();
            return true;
        }
    }

    void OnDestroy()
    {
        if (CommModule.Singleton != null)
        {
            // Unregistering stops the destroyed component from receiving messages.
            CommModule.Singleton.UnRegUiMsgHandler(HandleMsgs);
        }
    }

    public static string GetLanguageText(string key)
    {
        return RewardsModule.GetLanguageText(key);
    }

    public static void Log(string txt)
    {
        // Every entry goes to FileLog under the Vip tag at level I.
        FileLog.Log("Vip", FileLog.Level.I, string.Empty, txt, string.Empty);
    }

    public static GameObject LoadVipAvatar(Transform parent, float size,Vector3 pos,int depth=3)
    {
        GameObject item = Resources.Load("Prefabs/VipAvatar") as GameObject;
        GameObject jObj = Instantiate(item) as GameObject;
        jObj.name = "VipAvatar";
        jObj.transform.parent = parent;
        jObj.transform.localScale = Vector3.one;
        var sp = jObj.GetComponent<UISprite>();
        // The size is truncated to whole pixels for both width and height; for example, 48.7 gives
        // 48.
        sp.width = (int)size;
        sp.height = (int)size;
        jObj.transform.localPosition = pos;
        jObj.GetComponent<UISprite>().depth = depth;
        return jObj;
    }

    /// <summary>
    /// 创建或者获取VipLogo
    /// </summary>
    /// <param name="isToCreate">true:创建 false:返回</param>
    public static Transform LoadVipLogo(Transform parent, bool isToCreate)
    {
        string name = "VipLogoIcon";
        // An existing VipLogoIcon child is returned whatever isToCreate says; false only prevents
        // creating a new one, so the method returns null.
        var f = parent.FindChild(name);
        if (f != null)
        {
            return f;
        }

        if (!isToCreate)
        {
            return null;
        }

        GameObject item = Resources.Load("Prefabs/VipLogoIcon") as GameObject;
        GameObject jObj = Instantiate(item) as GameObject;
        jObj.name = name;
        jObj.transform.parent = parent;
        jObj.transform.localScale = item.transform.localScale;
        jObj.transform.localPosition = item.transform.localPosition;
        return jObj.transform;
    }


    public static void SetGameVipNicknameStyle(UILabel nameLabel,bool isVip)
    {
        if (isVip)
        {
            string strColor = RewardsModule.GetLanguageText("vip_game_name_color");
            // Wraps the text in an NGUI colour tag, such as [ff0000]Name[-] for a colour text of
            // ff0000.
            nameLabel.text = string.Format("[{0}]{1}[-]", strColor, nameLabel.text);
        }

        string TeXiaoName = "VipNameTeXiao";
        var t = nameLabel.transform.parent.FindChild(TeXiaoName);
        // Non-VIP names get no colour and lose any existing effect object.
        if (!isVip)
        {
            if(t!=null)
            {
                Destroy(t.gameObject);
            }
            return;
        }
        // An effect that is already present is left as it is, without resizing.
        if(t==null)
        {
            GameObject item = Resources.Load("Prefabs/" + TeXiaoName) as GameObject;
            GameObject jObj = Instantiate(item) as GameObject;
            jObj.name = TeXiaoName;
            jObj.transform.parent = nameLabel.transform.parent;
            var prefabscale=item.transform.localScale;
            // The effect's width is the printed text width scaled by the label's x scale, plus 10.
            float w = NGUIText.CalculatePrintedSize(nameLabel.text).x * nameLabel.transform.localScale.x;
            w += 10;
            jObj.transform.localScale = new Vector3(w, prefabscale.y, prefabscale.z);

            prefabscale = nameLabel.transform.localPosition;
            // The effect goes 0.0001 below the label's old z, and the label goes 0.0002 below the
            // effect. For example, a label at z 0 ends at -0.0003 with the effect at -0.0001.
            jObj.transform.localPosition = new Vector3(prefabscale.x, prefabscale.y, prefabscale.z - 0.0001f);
            nameLabel.transform.localPosition = new Vector3(prefabscale.x, prefabscale.y, jObj.transform.localPosition.z - 0.0002f);
        }
        
    }
}
