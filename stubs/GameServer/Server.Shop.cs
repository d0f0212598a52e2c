// Stand-in for the game's servers: the shop, the mall, VIP and props: config versions, the shop's lists,
// buying with gems (gold ingots), the real-goods stock, the VIP config, the user's props and using one.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>A prop in an account's pack (UserItemUnit): counted (Sta 0) or timed until Expire (server seconds).</summary>
    public class PropItem
    {
        public int Id, Num, Sta, Expire;
    }

    /// <summary>A goods of the shop's lists (ShopUnit); Type is ENUM_SHOP_TYPE: 1 coin, 2 props, 3 real goods, 4 VIP.</summary>
    public class ShopGoods
    {
        public int Type, Id, GoodsId, GoodsNum, Price;
        public string Name, Desc, UrlPic;

        public ShopGoods(int type, int id, int goodsId, int goodsNum, int price, string name, string desc, string urlPic)
        {
            Type = type; Id = id; GoodsId = goodsId; GoodsNum = goodsNum; Price = price; Name = name; Desc = desc; UrlPic = urlPic;
        }
    }

    public partial class Server
    {
        public const int ConfigVersion = 1;     // the server's version of every config (ENUM_VERSION_CONFIG)
        const int ShopReal = 3, ShopVip = 4;
        const int FacePack = 2;     // the magic face pack (PropsOpType 2) is a timed prop
        const string Pics = "http://game.example/pic/";

        public static readonly ShopGoods[] Goods =
        {
            new ShopGoods(1, 101, 0, 10000, 10, "1万金币", "10宝石换1万金币", Pics + "coin1.png"),
            new ShopGoods(1, 102, 0, 60000, 50, "6万金币", "50宝石换6万金币", Pics + "coin2.png"),
            new ShopGoods(2, 201, 1, 5, 20, "出牌闪光x5", "出牌时牌面闪光5次", Pics + "props1.png"),
            new ShopGoods(2, 202, 2, 7, 30, "魔法表情包(7天)", "7天内可以发送魔法表情", Pics + "props2.png"),
            new ShopGoods(ShopReal, 301, 0, 1, 1000, "10元话费卡", "1000金券兑换10元话费", Pics + "card10.png"),
            new ShopGoods(ShopVip, 401, 1, 30, 100, "白银VIP", "30天白银VIP", Pics + "vip1.png"),
            new ShopGoods(ShopVip, 402, 2, 30, 300, "黄金VIP", "30天黄金VIP", Pics + "vip2.png"),
        };

        // VIP config: class rights {id, icon}, rights {id, type (3 prop discount, 4 jetton discount), value}, cards {id, class rights, rights}
        static readonly (int id, string pic)[] vipClassRights = { (1, Pics + "right_face.png"), (2, Pics + "right_name.png"), (3, Pics + "right_discount.png") };
        static readonly (int id, byte type, int val)[] vipRights = { (1, 3, 90), (2, 4, 95), (3, 3, 80) };
        static readonly (int id, int[] classRights, int[] rights)[] vipCards = { (1, new[] { 1, 2 }, new[] { 1, 2 }), (2, new[] { 1, 2, 3 }, new[] { 3, 2 }) };

        private readonly Dictionary<int, int> m_stock = new Dictionary<int, int> { [301] = 5 };

        public static uint Now { get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        /// <summary>The pack a new account starts with: 3 flashes and a face pack for 2 days.</summary>
        public static List<PropItem> StartingProps()
        {
            return new List<PropItem> { new PropItem { Id = 1, Num = 3 }, new PropItem { Id = 2, Sta = 1, Expire = (int)Now + 2 * 86400 } };
        }

        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchShop(Session s, byte idMain, byte idSub, BodyReader r)
        {
            Account a = s.Account;
            switch ((idMain, idSub))
            {
                case (3, 230):  // WPServer_ConfigVersionReq{type, clientVer} -> _Resp{type, serverVer}
                {
                    int type = r.I32();
                    s.Send(3, 231, Body.Make(w => { w.Write(type); w.Write(ConfigVersion); }));
                    return true;
                }
                case (3, 234):  // WPServer_ShopConfigReq{iType, iParam1, carrier[32]} -> WPServer_ShopConfigInfo{bNum, flag, iType, iVer, ShopUnit...}
                {
                    int type = r.I32();
                    List<ShopGoods> list = new List<ShopGoods>(Array.FindAll(Goods, g => g.Type == type));
                    s.Send(3, 235, Body.Make(w =>
                    {
                        w.Write((byte)list.Count); w.Write(WholeList); w.Write(type); w.Write(ConfigVersion);
                        foreach (ShopGoods g in list)
                        {
                            foreach (int v in new[] { g.Id, g.GoodsId, g.GoodsNum, g.Type, 0, 0, 0, 0, 100, g.Price, 1 })
                                w.Write(v);
                            w.WriteStr(g.Name, 32); w.WriteStr(g.Desc, 64); w.WriteStr(g.UrlPic, 128);
                        }
                    }));
                    return true;
                }
                case (3, 240):  // WPServer_ShopBuyReq{id, carrier[32], version[32]}
                case (3, 254):  // WPServer_ShopBuyWithStrReq{id, carrier[32], userinfo[512]}
                    onShopBuy(s, a, r.I32());
                    return true;
                case (3, 171):  // WPServer_ShopStockReq{iType, ...} -> WPServer_ShopStockListResp{iNum, flag, iType, {id, iStock, iStockTotal, iPeriod}...}
                    lock (m_stock)
                        s.Send(3, 172, Body.Make(w =>
                        {
                            w.Write((byte)m_stock.Count); w.Write(WholeList); w.Write(ShopReal);
                            foreach (KeyValuePair<int, int> st in m_stock)
                            {
                                w.Write(st.Key); w.Write(st.Value); w.Write(5); w.Write(0);
                            }
                        }));
                    return true;
                case (3, 236):  // WPServer_VIPConfigReq -> the class rights (237), the rights (238), the cards (239)
                    sendVipConfig(s);
                    return true;
                case (3, 179):  // WPServer_UserItemReq
                    if (a != null)
                        sendItems(s, a);
                    return true;
                case (3, 193):  // WPServer_UserEffectList_Req{iTargetUserID}
                    sendEffects(s, r.U32());
                    return true;
                case (3, 182):  // WPServer_UseItemReq{iItemID, iParam1, iParam2} -> WPServer_UseItemResp{iItemID, iResult}: a counted prop is used up by one
                {
                    int id = r.I32();
                    int result = 1;
                    if (a != null)
                        lock (a.Props)
                        {
                            PropItem p = a.Props.Find(x => x.Id == id && x.Sta == 0 && x.Num > 0);
                            if (p != null)
                            {
                                result = 0;
                                if (--p.Num == 0)
                                    a.Props.Remove(p);
                            }
                        }
                    s.Send(3, 183, Body.Make(w => { w.Write(id); w.Write(result); }));
                    return true;
                }
                default:
                    return false;
            }
        }

        const byte WholeList = 0x0A;    // HeadBodyTail flag: head and tail, the whole list in one message

        private static void sendList<T>(Session s, byte idSub, uint userId, List<T> items, Action<BinaryWriter, T> write)
        {
            s.Send(3, idSub, Body.Make(w =>
            {
                w.Write(userId); w.Write(Now); w.Write(WholeList); w.Write((byte)items.Count);
                foreach (T item in items)
                    write(w, item);
            }));
        }

        /// <summary>WPServer_UserItemResp{dwUserID, tmServer, flag, bNum, {id, num, sta, expire}...}: the account's pack.</summary>
        private static void sendItems(Session s, Account a)
        {
            lock (a.Props)
                sendList(s, 180, a.Id, a.Props, (w, p) => { w.Write(p.Id); w.Write(p.Num); w.Write(p.Sta); w.Write(p.Expire); });
        }

        /// <summary>WPServer_UserEffectList{dwUserID, tmServer, flag, bNum, {id, expire}...}: the user's timed props in use (none for the stand-in's players).</summary>
        private void sendEffects(Session s, uint userId)
        {
            Account target = Accounts.ById(userId);
            List<PropItem> timed = new List<PropItem>();
            if (target != null)
                lock (target.Props)
                    timed = target.Props.FindAll(p => p.Sta != 0);
            sendList(s, 181, userId, timed, (w, p) => { w.Write(p.Id); w.Write(p.Expire); });
        }

        /// <summary>The face pack, a timed prop, until its end.</summary>
        private static bool hasFacePack(Account a)
        {
            lock (a.Props)
                return a.Props.Exists(p => p.Id == FacePack && p.Sta != 0 && p.Expire > Now);
        }

        private void sendVipConfig(Session s)
        {
            s.Send(3, 237, Body.Make(w =>
            {
                w.Write((byte)vipClassRights.Length); w.Write(WholeList); w.Write(ConfigVersion);
                foreach (var c in vipClassRights) { w.Write(c.id); w.WriteStr(c.pic, 128); }
            }));
            s.Send(3, 238, Body.Make(w =>
            {
                w.Write((byte)vipRights.Length); w.Write(WholeList); w.Write(ConfigVersion);
                foreach (var v in vipRights) { w.Write(v.id); w.Write(v.type); w.Write(v.val); }
            }));
            s.Send(3, 239, Body.Make(w =>
            {
                w.Write((byte)vipCards.Length); w.Write(WholeList); w.Write(ConfigVersion);
                foreach (var c in vipCards)
                {
                    // VIPCard{cardID, buffLen, VIPCardData{n, class rights..., m, rights...}}
                    w.Write(c.id); w.Write((ushort)(2 + 4 * (c.classRights.Length + c.rights.Length)));
                    foreach (int[] ids in new[] { c.classRights, c.rights })
                    {
                        w.Write((byte)ids.Length);
                        foreach (int id in ids)
                            w.Write(id);
                    }
                }
            }));
        }

        /// <summary>Buying with gems (real goods with gold points, while in stock) -> WPServer_ShopBuyResult{id, iRes, param1 = stock, failInfo[128]}.</summary>
        private void onShopBuy(Session s, Account a, int id)
        {
            ShopGoods g = Array.Find(Goods, x => x.Id == id);
            string fail = null;
            int stock = 0;
            lock (m_stock)
            {
                if (a == null || g == null)
                    fail = "没有这件商品";
                else if (g.Type == ShopReal && (!m_stock.TryGetValue(id, out stock) || stock <= 0))
                    fail = "库存不足";
                else if (g.Type == ShopReal ? a.GoldPoint < g.Price : a.GoldIngots < g.Price)
                    fail = g.Type == ShopReal ? "金券不足" : "宝石不足";
                else if (g.Type == ShopReal)
                {
                    a.GoldPoint -= g.Price;
                    m_stock[id] = --stock;
                }
                else
                {
                    a.GoldIngots -= g.Price;
                    deliver(a, g);
                }
            }
            s.Send(3, 241, Body.Make(w => { w.Write(id); w.Write(fail == null ? 0 : 1); w.Write(stock); w.WriteStr(fail ?? "", 128); }));
            if (fail != null || g.Type == ShopReal || g.Type == ShopVip)
                return;
            if (g.GoodsId == 0)
                sendCoins(s, a);
            else
            {
                sendItems(s, a);
                sendEffects(s, a.Id);
            }
        }

        private static void deliver(Account a, ShopGoods g)
        {
            if (g.Type == ShopVip)
            {
                a.Vip = g.GoodsId;
                a.VipExpired = (int)Now + g.GoodsNum * 86400;
            }
            else if (g.GoodsId == 0)
                a.Score += g.GoodsNum;
            else
                lock (a.Props)
                {
                    PropItem p = a.Props.Find(x => x.Id == g.GoodsId);
                    if (p == null)
                        a.Props.Add(p = new PropItem { Id = g.GoodsId });
                    if (g.GoodsId == FacePack)  // timed: GoodsNum days more
                    {
                        p.Sta = 1;
                        p.Expire = (int)Math.Max(p.Expire, Now) + g.GoodsNum * 86400;
                    }
                    else
                        p.Num += g.GoodsNum;
                }
        }
    }
}
