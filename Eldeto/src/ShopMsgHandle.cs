/*
 * Static routing layer between the shop screens and the server. Init registers one handler that
 * dispatches main-id 3 messages by sub-id to the HMSG_ methods, while the SMSG_ methods build and
 * send requests. ShopListLoad serves a cached list first and asks the server only when the config
 * version is newer; HMSG_ShopConfigInfo then caches the reply, hands it to waiting UIShop handlers
 * and draws the matching tab. Stock requests collect callbacks that are all answered, once, by the
 * next stock reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Eldeto.Common;
using Eldeto.Public.UiShop;

/// <summary>
/// 用于消息注册
/// </summary>
public class ShopMsgHandle
{
    /// <summary>
    /// Callbacks waiting for the next stock list; cleared after each reply.
    /// </summary>
    static Action<List<ShopStockUnit>> StockCallBack;
    #region 消息注册
    /// <summary>
    /// UIShopData消息处理器
    /// </summary>
    static Dictionary<byte, MsgHandleProxy> mMap;
    delegate bool MsgHandleProxy(object obj);
    public static void Init()
    {
        // Repeated calls return early: the map doubles as an initialised flag, so the static
        // handler is added only once.
        if (mMap != null)
        {
            return;
        }
        mMap = new Dictionary<byte, MsgHandleProxy>();
        mMap.Add(235, HMSG_ShopConfigInfo);
        mMap.Add(241, HMSG_ShopBuyResult);
        mMap.Add(172, HMSG_ShopStockListResp);
        CommModule.AddStaticUiMsgHandler(delegate(MsgItem msg)
        {
            // Returning false for other main ids or unknown sub ids leaves the message to other
            // handlers.
            if (msg.idMain != 3)
            {
                return false;
            }
            if (!mMap.ContainsKey(msg.idSub))
            {
                return false;
            }
            UIShop.Log("Receive Msg:" + msg.ToString());
            return mMap[msg.idSub](msg.msg);
        });
    }

    public static void SendMsg(object msg)
    {
        CommModule.SendMsg(msg);
        UIShop.Log("SendMsg:" + msg.ToString());
    }

    /// <summary>
    /// 请求Shop数据
    /// </summary>
    public static void SMSG_ShopConfigReq(ENUM_SHOP_TYPE type, string channel)
    {
        WPServer_ShopConfigReq msg = new WPServer_ShopConfigReq(type, 0, channel);
        SendMsg(msg);
    }
    /// <summary>
    /// 请求库存数据
    /// </summary>
    /// <param name="callback"></param>
    public static void SMSG_ShopStockReq(Action<List<ShopStockUnit>> callback)
    {
        // Callbacks from several requests made before a reply all accumulate, and that single
        // reply invokes them all.
        if (StockCallBack == null)
        {
            StockCallBack = callback;
        }
        else
        {
            StockCallBack += callback;
        }

        WPServer_ShopStockReq msg = new WPServer_ShopStockReq(3, string.Empty, 0);
        SendMsg(msg);
    }

    /// <summary>
    /// 请求购买
    /// </summary>
    public static void SMSG_ShopBuyReq(int id)
    {
        WPServer_ShopBuyReq msg = new WPServer_ShopBuyReq(id, conn.TGID, string.Empty);
        SendMsg(msg);
    }

    /// <summary>
    /// 请求购买
    /// </summary>
    public static void SMSG_ShopBuyWithStrReq(int id, string info)
    {
        WPServer_ShopBuyWithStrReq msg = new WPServer_ShopBuyWithStrReq(id, info, string.Empty);
        SendMsg(msg);
    }

    public static bool HMSG_ShopConfigInfo(object msg)
    {
        UiShopListConfig data = new UiShopListConfig((WPServer_ShopConfigInfo)msg);
        // The cache key uses the enum's name, matching the lookup in ShopListLoad.
        DataCache.Set("shop_list_" + data.ShopType, data);
        UIShop.CallUseHandle(data.ShopType, data);

        DrawListUI(data);
        return true;
    }
    public static bool HMSG_ShopBuyResult(object msg)
    {
        WPServer_ShopBuyResult data = (WPServer_ShopBuyResult)msg;
        // On failure the server's FailInfo fills the {0} placeholder of the buy_fail text.
        string txt = data.Success ? UIShop.GetText("buy_success") : UIShop.GetText("buy_fail", data.FailInfo);
        if (data.Success)
        {
            if (Application.loadedLevelName == UIShop.SCENE_ENTITY)
            {
                txt = "兑换成功";
            }
            // Flags these balances for RoomChoose to refresh; the ingot request and the stock
            // update for the bought item follow.
            RoomChoose.UserValuesToUpdate |=
                UserValueTypes.Gewm | UserValueTypes.GoldPoint | UserValueTypes.Golden | UserValueTypes.Coin;
            PopMessageUtil.showPopMessage(txt, 1);
            CommModule.ReqGoldIngots(0, 0);
            UIShopEntity.SetItemStock(data.id, data.param1);
        }
        else
        {
            Dialog.Show(txt, (isOk) => { }, true);

        }
        return true;
    }
    public static bool HMSG_ShopStockListResp(object msg)
    {
        WPServer_ShopStockListResp data = (WPServer_ShopStockListResp)msg;
        if (StockCallBack != null)
        {
            StockCallBack(data.Items);
        }
        // Cleared even when no callback was waiting, so each registration sees exactly one reply.
        StockCallBack = null;
        return true;
    }

    public static void ShopListLoad(ENUM_SHOP_TYPE type)
    {
        UiShopListConfig data = DataCache.Get<UiShopListConfig>("shop_list_" + type, null);
        if (data != null)
        {
            // The cached list is shown at once; a newer server list, if requested, redraws it when
            // it arrives.
            UIShop.CallUseHandle(type, data);
            DrawListUI(data);
        }

        // With no cached list the client version is -1, so any server version of 0 or more
        // triggers a request; for example, cached iVer 5 with server 6 requests, while server 5
        // does not.
        int sver = data == null ? -1 : data.iVer;
        ConfigVersionHelper.Check(ENUM_VERSION_CONFIG.GlobalUIShop, sver, (client, server) =>
            {
                if (server > client)
                {
                    SMSG_ShopConfigReq(type, conn.TGID);
                }
            });
    }

    public static void DrawListUI(UiShopListConfig data)
    {
        // Shop types without a case here are cached and passed to handlers but never drawn.
        switch (data.ShopType)
        {
            case ENUM_SHOP_TYPE.ShopTypeCoin:
                UIShopCoin.InitUI(data.Items);
                break;
            case ENUM_SHOP_TYPE.ShopTypeProps:
                UIShopProps.InitUI(data.Items);
                break;
            case ENUM_SHOP_TYPE.ShopTypeEntity:
                UIShopEntity.InitUI(data.Items);
                break;
        }
    }
    #endregion
}
