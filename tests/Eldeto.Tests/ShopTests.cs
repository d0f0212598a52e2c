/*
 * Opens the shop, mall, VIP and props screens from the hall buttons and checks their lists,
 * purchase confirmations and the server's answers. Screens open by SendMessage to hall_buttons,
 * tabs switch through TabControll.Switch, and each confirmation is awaited by its exact text and
 * then accepted with tapOk. After that the tests poll labels, client state in HallLogic or the
 * server's account record, which is edited before the login or between steps to set up gem
 * shortfalls and pack contents.
 */
using System.Collections.Generic;
using Eldeto.Common;
using UnityEngine;
using Xunit;

namespace Eldeto.Tests
{
    /// <summary>
    /// 商店, 商城, VIP, 道具: 从大厅的按钮进去, 对着替身服务器
    /// </summary>
    public class ShopTests : SceneTests
    {
        /// <summary>
        /// Sends the named handler to the hall buttons object and gives two frames for the screen
        /// to open.
        /// </summary>
        private static void hall(string button)
        {
            find("hall_buttons").SendMessage(button);
            frames(2);
        }

        /// <summary>
        /// Unlike the label helper in TableChatTests, this one returns the text of an inactive
        /// label as well.
        /// </summary>
        private static string label(string path)
        {
            GameObject go = find(path);
            return go == null ? null : go.GetComponent<UILabel>().text;
        }

        /// <summary>
        /// Checks the dialog text first, so a wrong dialog fails with its actual text instead of
        /// being accepted.
        /// </summary>
        private static void tapOk(string text)
        {
            Assert.True(runUntil(() => dialogText() == text), "dialog: " + dialogText());
            UICamera.Tap(find("Dialog/Button_ok"));
            frames(1);
        }

        /// <summary>
        /// Tab indices used here: 1 is coins, 2 props, 4 VIP; the row path must belong to the tab
        /// switched to.
        /// </summary>
        private static void shopTab(int tab, string row)
        {
            find("UIShop/TabC").GetComponent<TabControll>().Switch(tab);
            frames(1);
            Assert.True(runUntil(() => label(row) != null), "no " + row);
        }

        [Fact]
        public void ShopListsItsTabsAndBuysWithGems()
        {
            loginToHall();
            hall("OnClickShop");
            // The gem tab, index 0, is the one shown on opening.
            Assert.True(runUntil(() => label("UIShop/TabC/gem/item_1/name") == "300宝石"));
            shopTab(1, "UIShop/TabC/coin/item_0/name");
            Assert.Equal("6万金币", label("UIShop/TabC/coin/item_1/name"));

            UICamera.Tap(find("UIShop/TabC/coin/item_0/buy"));
            // 500 starting gems minus the 10 in the confirmation gives the 490 awaited below.
            tapOk("确定花费10宝石购买“1万金币”吗？");
            Assert.True(runUntil(() => label("UI Root/Camera/AnchorTop/PopMessage(Clone)/Label/Text") == "购买成功！"));
            Assert.True(runUntil(() => HallLogic.SelfGoldIngots == 490), "gems " + HallLogic.SelfGoldIngots);
            // 列表留在缓存里, 下次进商店先用它
            Assert.Equal(2, DataCache.Get<Eldeto.Public.UiShop.UiShopListConfig>("shop_list_ShopTypeCoin").Items.Count);
        }

        [Fact]
        public void ShopWithoutEnoughGemsAsksToBuyGems()
        {
            // Set before the login so the client reads 5 gems when it logs in.
            server.Accounts.ByName("test").GoldIngots = 5;
            loginToHall();
            Assert.True(runUntil(() => HallLogic.SelfGoldIngots == 5));
            hall("OnClickShop");
            shopTab(2, "UIShop/TabC/props/item_0/name");

            UICamera.Tap(find("UIShop/TabC/props/item_0/buy"));
            tapOk("宝石不足，是否前往购买宝石？");
            // Accepting the question switches the shop to tab 0, the gem tab.
            Assert.Equal(0, find("UIShop/TabC").GetComponent<TabControll>().CurrentIndex);
        }

        [Fact]
        public void ServerRefusesABuyWithTooFewGems()
        {
            loginToHall();
            hall("OnClickShop");
            shopTab(4, "UIShop/TabC/vip/item_1/NameLabel");
            // The client is left showing 500 gems while the server's count drops to 100, so the
            // client lets the 300 gem buy through and the refusal has to come from the server.
            Assert.True(runUntil(() => HallLogic.SelfGoldIngots == 500));
            server.Accounts.ByName("test").GoldIngots = 100;

            find("UIShop/TabC/vip/item_1").SendMessage("OnClickBuy");
            tapOk("确定花费300宝石购买黄金VIP吗？");
            Assert.True(runUntil(() => dialogText() == "购买失败：宝石不足"), dialogText());
        }

        [Fact]
        public void MallBuyGoesToThePaymentThatAnswersUnpaid()
        {
            loginToHall();
            hall("OnClickMall");
            string row = "UI Root/Camera/Mall(Clone)/main/goods_panel/raw_goods(Clone)";
            Assert.True(runUntil(() => label(row + "/number") == "3万金币"));
            Assert.Equal("1元=5000金币", label(row + "/info"));

            UICamera.Tap(find(row + "/buy"));
            // The payment answers unpaid, and the client shows the failure dialog.
            Assert.True(runUntil(() => dialogText() == "充值失败"), dialogText());
        }

        [Fact]
        public void MallSendsAGuestToFillInItsInfo()
        {
            loginToHall();
            // Set after the login, so only the mall's check sees the guest flag.
            SelfUserInfo.IsGuestAccount = "GuestAccount";
            hall("OnClickMall");
            string row = "UI Root/Camera/Mall(Clone)/main/goods_panel/raw_goods(Clone)";
            Assert.True(runUntil(() => label(row + "/number") == "3万金币"));

            UICamera.Tap(find(row + "/buy"));
            tapOk("游客账号不能充值，请先完善账号资料。");
            // Accepting the notice leads to the ModifyInfo scene.
            Assert.True(runUntil(() => Application.loadedLevelName == "ModifyInfo"));
        }

        [Fact]
        public void VipCardsAreBoughtWithGemsAndShowTheirRights()
        {
            loginToHall();
            hall("OnClickShop");
            shopTab(4, "UIShop/TabC/vip/item_1/NameLabel");
            Assert.Equal("黄金VIP", label("UIShop/TabC/vip/item_1/NameLabel"));
            Assert.Equal("300", label("UIShop/TabC/vip/item_1/VipPrice"));
            Assert.Equal("http://game.example/pic/right_discount.png",
                find("UIShop/TabC/vip/item_1/DescObj/ImgList/desc_img_2").GetComponent<WebImage>().url);

            find("UIShop/TabC/vip/item_1").SendMessage("OnClickBuy");
            tapOk("确定花费300宝石购买黄金VIP吗？");
            Assert.True(runUntil(() => label("UI Root/Camera/AnchorTop/PopMessage(Clone)/Label/Text") == "购买成功！"));

            // Escape leaves the shop for the hall, where the VIP id 2 of the card just bought is
            // awaited.
            Host.PressKey(KeyCode.Escape);
            Assert.True(runUntil(() => Application.loadedLevelName == "RoomChoose" && HallLogic.VipId == 2));
            hall("OnClickVipRights");
            Assert.True(runUntil(() => label("UI Root/Camera/AnchorBottom/VipRightControl/TitleLabel") == "黄金VIP"));
        }

        [Fact]
        public void PropsListThePackAndUseAProp()
        {
            loginToHall();
            hall("OnClickShop");
            Assert.True(runUntil(() => label("UIShop/TabC/gem/item_0/name") == "60宝石"));
            Host.PressKey(KeyCode.Escape);
            Assert.True(runUntil(() => Application.loadedLevelName == "RoomChoose"));

            hall("OnClickProps");
            string props = "UI Root/Camera/Props(Clone)/props/props_panel/props_item(Clone)";
            Assert.True(runUntil(() => label(props + "/name") == "出牌闪光"), label(props + "/name"));
            Assert.Equal("5次出牌闪光", label(props + "/des"));
            UICamera.Tap(find(props + "/buy"));
            tapOk("你想以￥2的价格购买“出牌闪光”吗？");
            // The price is in money, so the buy goes through payment, which fails here as in the
            // mall test.
            Assert.True(runUntil(() => dialogText() == "支付失败"), dialogText());
            UICamera.Tap(find("Dialog/Button_ok"));

            UICamera.Tap(find("UI Root/Camera/Props(Clone)/Top/tab/pack"));
            frames(1);
            string pack = "UI Root/Camera/Props(Clone)/pack/props_panel/props_item(Clone)";
            Assert.Equal("3", label(pack + "/num"));
            // The expiry label is found among all objects by name; the pattern accepts 1 or 2 days
            // left.
            Assert.Matches("剩余有效期:.*[12]天$", Host.AllObjects(false).Find(go => go.name == "time_out").GetComponent<UILabel>().text);
            UICamera.Tap(find(pack + "/use"));
            tapOk("确定要使用“出牌闪光”道具吗？");
            Assert.True(runUntil(() => dialogText() == "道具使用成功!"), dialogText());
            Assert.True(runUntil(() => label(pack + "/num") == "2"), label(pack + "/num"));
            // Using a prop lowers its count from 3 to 2, both in the pack label and in the
            // server's first prop.
            Assert.Equal(2, server.Accounts.ByName("test").Props[0].Num);
        }

        [Fact]
        public void PackPropTheConfigDoesNotNameStillAsksBeforeUse()
        {
            // Replaces the pack with one prop of id 3, whose name in the dialog is built from its
            // id.
            server.Accounts.ByName("test").Props = new List<GameServer.PropItem> { new GameServer.PropItem { Id = 3, Num = 1 } };
            loginToHall();
            hall("OnClickProps");
            UICamera.Tap(find("UI Root/Camera/Props(Clone)/Top/tab/pack"));
            string pack = "UI Root/Camera/Props(Clone)/pack/props_panel/props_item(Clone)";
            Assert.True(runUntil(() => label(pack + "/num") == "1"), label(pack + "/num"));

            UICamera.Tap(find(pack + "/use"));
            tapOk("确定要使用“props_name_3”道具吗？");
        }

        [Fact]
        public void VipWithoutClassRightsLeavesItsIconRow()
        {
            // A bare hierarchy with one child is enough; no scene is needed.
            Transform row = new GameObject("ImgList").transform;
            new GameObject("img").transform.parent = row;

            // With an empty list of rights the call keeps the existing child.
            UIVipItemInfo.PutVipRightImgs(row, new string[0], 205);

            Assert.Equal(1, row.childCount);
        }
    }
}
