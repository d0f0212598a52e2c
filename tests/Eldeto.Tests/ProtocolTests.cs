using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Eldeto;
using Eldeto.Common;
using Xunit;

namespace Eldeto.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Numbers go in the machine's byte order. A bare literal is an int and takes four bytes,
        /// so narrower fields need a (byte) or (ushort) cast. Any other type throws.
        /// </summary>
        private static byte[] concat(params object[] parts)
        {
            MemoryStream ms = new MemoryStream();
            foreach (object p in parts)
            {
                byte[] b = p switch
                {
                    byte v => new[] { v },
                    ushort v => BitConverter.GetBytes(v),
                    int v => BitConverter.GetBytes(v),
                    uint v => BitConverter.GetBytes(v),
                    long v => BitConverter.GetBytes(v),
                    byte[] v => v,
                    _ => throw new ArgumentException(),
                };
                ms.Write(b, 0, b.Length);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// A fixed-size field padded with zeros. UTF-8 text longer than len makes CopyTo throw.
        /// </summary>
        private static byte[] cstr(string s, int len)
        {
            byte[] res = new byte[len];
            Encoding.UTF8.GetBytes(s).CopyTo(res, 0);
            return res;
        }

        [Fact]
        public void ClientMessagePacksItsFieldsInOrderWithNoPadding()
        {
            WPServer_HallLogin msg = new WPServer_HallLogin();
            msg._userID = 1001;
            msg.serverID = 7;
            msg.userID = 2002;
            msg.Name = "张三";
            msg.Password = "Secret";
            msg.userLogo = 3;
            msg.byClientVer = 6;
            msg.wSort = 4;
            msg.dwRight = 9;

            byte[] body = Utils.StructToBytes(msg);

            Assert.Equal(WPServer_HallLogin._SIZE, body.Length);
            // Fields follow in declaration order with no alignment gaps: 4+4+4+49+33+1+16+1+2+4 =
            // 118 bytes. The password is expected lowercased ("Secret" is packed as "secret"), and
            // the 16 unset bytes stay zero.
            Assert.Equal(concat(1001u, 7u, 2002u, cstr("张三", 49), cstr(CSecurity.GameLoginPwdEncode("secret"), 33),
                (byte)3, new byte[16], (byte)6, (ushort)4, 9u), body);
            Assert.Equal("5eb65d433a752f20d1da4eb86c784c8a", msg.PasswordMd5);
        }

        [Fact]
        public void SentMessageIsFramedWithTheHeadAndTheXor()
        {
            WPServer_HallLogin msg = new WPServer_HallLogin();
            msg._userID = 1001;
            msg.Name = "test";
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                HallModule.Singleton.Reconnect("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
                using (System.Net.Sockets.TcpClient peer = listener.AcceptTcpClient())
                {
                    Assert.True(HallModule.Singleton.SendMsg(msg));
                    byte[] frame = new byte[4 + WPServer_HallLogin._SIZE];
                    int got = 0;
                    while (got < frame.Length)
                        got += peer.GetStream().Read(frame, got, frame.Length - got);

                    // The frame is 4 + 118 = 122 bytes long, and 122 is the first byte. 3 << 2 and
                    // 36 match the ids (3, 36) that Dicts gives this message.
                    Assert.Equal(new byte[] { 122, 0x80, 3 << 2, 36 }, new ArraySegment<byte>(frame, 0, 4).ToArray());
                    byte[] body = Utils.StructToBytes(msg);
                    for (int i = 0; i < body.Length; i++)
                        Assert.Equal(body[i] ^ 123, frame[4 + i]);
                }
            }
            finally
            {
                HallModule.Singleton.Disconnect();
                listener.Stop();
            }
        }

        [Fact]
        public void ServerMessageUnpacksStringsAndNestedItems()
        {
            byte[] node1 = concat((ushort)11, (ushort)218, (ushort)30, (ushort)400, (ushort)1, 0x0100007Fu, 5170u, cstr("初级场", 32));
            byte[] node2 = concat((ushort)12, (ushort)100, (ushort)0, (ushort)400, (ushort)2, 0u, 0u, cstr("other", 32));
            byte[] body = concat((ushort)2, node1, node2);

            WPServer_ServerListRet list = (WPServer_ServerListRet)Utils.BytesToStruct(body, typeof(WPServer_ServerListRet));

            Assert.Equal(2, list.count);
            List<ServerNode> items = list.Items;
            Assert.Equal(2, items.Count);
            Assert.Equal("初级场", items[0].ServerName);
            Assert.Equal(218, items[0].wGameID);
            Assert.True(items[0].isScoreRoom);
            Assert.Equal("127.0.0.1", Utils.IpString(items[0].dwIP));
            Assert.Equal(5170u, items[0].dwPort);
            Assert.True(items[1].isMatchRoom);

            // 消息头之后的消息体 (001 以偏移4读取游戏消息)
            WPServer_Login_Ret ret = (WPServer_Login_Ret)Utils.BytesToStruct(
                concat(new byte[4], 2, 0x80u, cstr("密码错误", 128)), typeof(WPServer_Login_Ret), 4);
            Assert.False(ret.Success);
            Assert.Equal(0x80u, ret.dwRetVal);
            Assert.Equal("密码错误", ret.FailInfo);

            Assert.StartsWith("cards[]= Card(0:0, 0), Card(0:0, 0)", new Eldeto.Upgrade.CUpGrade_MY_UserFillUpCards().ToString());
        }

        /// <summary>
        /// Builds a count byte, the flag, a byte 5 and then one item per id. Each item is an int
        /// id, a byte 3 and an int 90, 9 bytes in all.
        /// </summary>
        private static WPServer_ConfigVIPRightInfo fragment(byte flag, params int[] rightIds)
        {
            MemoryStream items = new MemoryStream();
            foreach (int id in rightIds)
                items.Write(concat(id, (byte)3, 90));
            byte[] body = concat((byte)rightIds.Length, flag, 5, items.ToArray());
            return (WPServer_ConfigVIPRightInfo)Utils.BytesToStruct(body, typeof(WPServer_ConfigVIPRightInfo));
        }

        [Fact]
        public void HeadBodyTailListGathersItsFragments()
        {
            // Head (0x02) and body (0x04) fragments keep Items empty. The tail (0x08) returns
            // everything gathered since the head, 1 to 5, so the order of these calls matters.
            WPServer_ConfigVIPRightInfo head = fragment(0x02, 1, 2);
            WPServer_ConfigVIPRightInfo body = fragment(0x04, 3);
            WPServer_ConfigVIPRightInfo tail = fragment(0x08, 4, 5);

            Assert.Empty(head.Items);
            Assert.Empty(body.Items);
            Assert.False(body.isTail);
            Assert.True(tail.isTail);
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, tail.Items.ConvertAll(r => r.rightID));
            Assert.Equal(90, tail.Items[4].valnum);

            // 0x0A is 0x02 | 0x08, so a single fragment is both head and tail and carries a whole
            // list.
            WPServer_ConfigVIPRightInfo single = fragment(0x0A, 6);
            Assert.Equal(new[] { 6 }, single.Items.ConvertAll(r => r.rightID));
        }

        [Fact]
        public void ResultMessagesReadTheirFields()
        {
            // Five ints each. A last field of 0 means success, 1 means failure.
            WPServer_ItemActionResp bought = (WPServer_ItemActionResp)Utils.BytesToStruct(concat(0, 5, 1, 1001, 0), typeof(WPServer_ItemActionResp));
            Assert.True(bought.Success);
            WPServer_ItemActionResp poor = (WPServer_ItemActionResp)Utils.BytesToStruct(concat(0, 5, 1, 1001, 1), typeof(WPServer_ItemActionResp));
            Assert.False(poor.Success);

            // An int amount followed by a result byte, where 0 means success.
            WP_Bank_SaveMoney_Result saved = (WP_Bank_SaveMoney_Result)Utils.BytesToStruct(concat(300, (byte)0), typeof(WP_Bank_SaveMoney_Result));
            Assert.Equal(300, saved.iSaveValue);
            Assert.True(saved.Success);
        }

        [Fact]
        public void RequestsPackTheirSizeAndCutLongTexts()
        {
            // 100 characters are more than the chat field holds. They are cut to 85 while the
            // packed size stays _SIZE.
            string longText = new string('好', 100);
            WPServer_HALL_UserChat chat = new WPServer_HALL_UserChat(7, longText);
            Assert.Equal(WPServer_HALL_UserChat._SIZE, Utils.StructToBytes(chat).Length);
            Assert.Equal(new string('好', 85), chat.ChatString);
            Assert.Equal(WPServer_UseItemReqWithStr._SIZE, Utils.StructToBytes(new WPServer_UseItemReqWithStr(3, longText)).Length);
            WRServer_Register_Quickly reg = new WRServer_Register_Quickly("tg", "player1", "新玩家", "abc123", false, "", "欧阳娜娜");
            Assert.Equal(WRServer_Register_Quickly._SIZE, Utils.StructToBytes(reg).Length);
            MatchSvr_AwardRoom_PickUp_bag bag = new MatchSvr_AwardRoom_PickUp_bag(7, 1, 218, "13800000000", "张三", "北京");
            Assert.Equal(MatchSvr_AwardRoom_PickUp_bag._SIZE, Utils.StructToBytes(bag).Length);

            WP_MSG_ID_Private_Chat pm = new WP_MSG_ID_Private_Chat();
            pm.ChatString = "你好";
            Assert.Equal("你好", pm.ChatString);

            // ToString must not show the secret argument.
            Assert.DoesNotContain("secret", new WRServer_Register_TGIDFast("secret", "tg").ToString());
        }

        [Fact]
        public void UyghurTextKeepsItsSpacesAroundDigits()
        {
            // The Arabic-script letters become presentation forms and swap places with the digits.
            // The space between them is kept.
            Assert.Equal("12 \uFEB2\uFE91", UyghurString.Fix("\u0628\u0633 12"));
            Assert.Equal("\uFEB2\uFE91 12", UyghurString.Fix("12 \u0628\u0633"));
        }

        [Fact]
        public void DictsAnswersBothWays()
        {
            Pub.TMsgIds ids;
            Assert.True(Dicts.Singleton.GetMsgIds(typeof(WPServer_HallLogin).FullName, out ids));
            Assert.Equal(3, ids.idMain);
            Assert.Equal(36, ids.idSub);
            // The reply to HallLogin (3, 36) is the message (3, 37).
            Assert.Equal(typeof(WPServer_HallLogin_Ret), Dicts.Singleton.GetMsgType(3, 37));
            Assert.Equal(typeof(WRServer_RegisterQuickly_Res), Dicts.Singleton.GetMsgType(5, 10));
            // 只发不收的类不会由消息号生成
            Assert.Null(Dicts.Singleton.GetMsgType(3, 36));
            Assert.False(Dicts.Singleton.GetMsgIds("Eldeto.Common.NoSuchMessage", out ids));
        }
    }
}
