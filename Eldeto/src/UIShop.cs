/*
 * Scene controller for the shop screen, and the static entry point other scenes use to open it,
 * check balances and get shop data. Show switches tabs on a live instance, or stores the tab and
 * loads the shop scene, where Start applies it. UseShopData and CallUseHandle form a one-shot
 * subscription: handlers registered per shop type are called with the next list ShopMsgHandle
 * produces, from cache or server, and then removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Eldeto.Common;

using Eldeto.Public.UiShop;

public class UIShop : MonoBehaviour
{
    static int StartTabIndex = 0;
    public TabControll TabC;
    static UIShop mSelf;

    public const string SCENE_NAME = "shop";
    public const string SCENE_ENTITY = "Entity";

    public static Dictionary<ENUM_SHOP_TYPE, List<ShopDataHandle>> ShopListHandle = new Dictionary<ENUM_SHOP_TYPE, List<ShopDataHandle>>();

    void Awake()
    {
        // mSelf tells Show and LoadGemList whether a shop instance is present.
        mSelf = this;
        ShopMsgHandle.Init();
    }
    void Start()
    {
        // Escape returns to RoomChoose.
        KeyEvent.Regist(new KeyEvent.ObjectKeyEvent(gameObject, KeyCode.Escape,
            new KeyEvent.KeyHandle(() => { EventClickBack(); return true; }))
        );
        TabC.Switch(StartTabIndex);
    }
    void EventClickBack()
    {
        SceneManager.LoadScenes("RoomChoose");
    }
    public static bool CheckGem(int num)
    {
        if (HallLogic.SelfGoldIngots < num)
        {
            string txtAddGem = GetText("buy_add_gem");
            // Choosing OK opens the shop on tab 0.
            Dialog.Show(txtAddGem, (isOk) =>
            {
                if (isOk)
                {
                    Show();
                }
            }, "确 定", "取 消");
            return false;
        }
        return true;
    }


    public static bool CheckJinQuan(int num)
    {
        if (HallLogic.SelfGoldPoint < num)
        {
            string txtAddGem = GetText("buy_add_jinquan");
            Dialog.ShowOnlyMessage(txtAddGem);
            return false;
        }
        return true;
    }
    /// <summary>
    /// 显示商店界面
    /// </summary>
    /// <param name="tab"></param>
    public static void Show(int tab = 0)
    {
        if (mSelf != null)
        {
            mSelf.TabC.Switch(tab);
        }
        else
        {
            UIShop.StartTabIndex = tab;
            SceneManager.LoadScenes("shop");
        }
    }
    /// <summary>
    /// 请求宝石的列表数据
    /// </summary>
    public static void LoadGemList()
    {
        if (mSelf != null)
        {
            // The coroutine needs a live MonoBehaviour, so without a shop instance nothing is
            // requested.
            mSelf.StartCoroutine(ShopWebHandle.DO(GlobalData.GAME_ID, 3, UIShopGem.SetData));
        }
    }


    /// <summary>
    /// 注册一个数据获取handle
    /// </summary>
    /// <param name="type"></param>
    /// <param name="func"></param>
    public static void UseShopData(ENUM_SHOP_TYPE type, ShopDataHandle func)
    {
        ShopMsgHandle.Init();
        if (!ShopListHandle.ContainsKey(type))
        {
            ShopListHandle[type] = new List<ShopDataHandle>();
        }
        // Duplicate handlers are skipped, so each is called once per list.
        if (!ShopListHandle[type].Contains(func))
        {
            ShopListHandle[type].Add(func);
        }
        // If a cached list exists, ShopListLoad calls the handler immediately and CallUseHandle
        // removes it, so a later server reply does not reach it.
        ShopMsgHandle.ShopListLoad(type);
    }
    public static void CallUseHandle(ENUM_SHOP_TYPE type, UiShopListConfig data)
    {
        if (ShopListHandle.ContainsKey(type))
        {
            foreach (ShopDataHandle item in ShopListHandle[type])
            {
                if (item != null)
                {
                    item(data);
                }
            }
            // Cleared after the call, so handlers must register again to receive later lists.
            ShopListHandle[type].Clear();
        }
    }

    public static string GetText(string key, params object[] replace)
    {
        string txt = TextManager.GetLanguageText("Text/shop", key);
        for (int i = 0; i < replace.Length; i++)
        {
            // Replaces {0}, {1} and so on in argument order; for example, GetText("buy_fail", "no
            // stock") puts no stock where {0} stands.
            txt = txt.Replace("{" + i + "}", replace[i].ToString());
        }
        return txt;
    }

    public static void Log(string str)
    {
        FileLog.Log("Shop", str);
    }
}
