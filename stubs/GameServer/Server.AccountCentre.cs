// Stand-in for the game's servers: the account centre: modify info, password status, bind phone, change logo.
// The check code of a phone binding is "sent" by printing it on the console.
using System;

namespace GameServer
{
    public partial class Server
    {
        // EM_BIND_TYPE bits of WPServer_Bind_Mobile_Req.byOP
        private const byte BindSim = 0x02, BindBind = 0x04, BindOperation = 0x10;

        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchAccountCentre(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                case (3, 112):  // WPServer_Modify_Info -> WPServer_Modify_Info_Res{iRes, strFailInfo[128]}
                {
                    string fail = onModifyInfo(s, r);
                    s.Send(3, 113, Body.Make(w => { w.Write(fail == null ? 0 : 1); w.WriteStr(fail ?? "", 128); }));
                    return true;
                }
                case (3, 16):   // WPServer_Bind_Mobile_Req
                    onBindMobile(s, r);
                    return true;
                case (3, 121):  // WPServer_Get_BindInfo -> WPServer_Mobile_Bind_UserID{myUserID, strMobile[16], iNum, list[1024]}
                {
                    Account a = s.Account;
                    bool bound = a != null && a.Mobile != "";
                    s.Send(3, 123, Body.Make(w => { w.Write(bound ? a.Id : 0u); w.WriteStr(bound ? a.Mobile : "", 16); w.Write(0); w.WriteZeros(1024); }));
                    return true;
                }
                case (3, 153):  // WPServer_ChangeLogo{iLogo} -> WPServer_ChangeLogo_Resp{iResult, iLogo}
                {
                    int logo = r.I32();
                    bool ok = s.Account != null && logo >= 0 && logo < 10;
                    if (ok)
                        s.Account.Logo = (byte)logo;
                    s.Send(3, 154, Body.Make(w => { w.Write(ok ? 0 : 1); w.Write(logo); }));
                    return true;
                }
                default:
                    return false;
            }
        }

        /// <summary>Empty login name, nick name or password leave that field as it was; null when done, else why not.</summary>
        private string onModifyInfo(Session s, BodyReader r)
        {
            Account a = accountFor(s, r.U32());
            byte sex = r.U8();
            string loginName = r.Str(49), nickName = r.Str(49), psw = r.Str(33), oldPsw = r.Str(33);
            if (a == null)
                return "请先登录";
            if (psw != "" && !string.Equals(oldPsw, a.PswMd5, StringComparison.OrdinalIgnoreCase))
                return "原密码错误";
            if (loginName != "" && !Accounts.Rename(a, loginName))
                return "用户名已存在";
            a.Sex = sex;
            if (nickName != "")
                a.NickName = nickName;
            if (psw != "")
            {
                a.PswMd5 = psw.ToLowerInvariant();
                a.PswChanged = true;
            }
            return null;
        }

        private void onBindMobile(Session s, BodyReader r)
        {
            byte op = r.U8();
            Account a = accountFor(s, r.U32());
            string mobile = r.Str(16);
            r.Str(16);                  // strOldMobile: not used
            string code = r.Str(16);
            string fail = null;
            if (a == null)
                fail = "请先登录";
            else if (op == BindOperation)
            {
                if (a.Mobile == "")
                    fail = "您还没有绑定手机";
                mobile = a.Mobile;
                a.Mobile = "";
            }
            else if (a.Mobile != "")
                fail = "您已绑定手机" + a.Mobile;
            else if (mobile.Length != 11 || !ulong.TryParse(mobile, out _))
                fail = "手机号码不正确";
            else if ((op & BindSim) != 0)
            {
                a.PendingMobile = mobile;
                a.CheckCode = Random.Shared.Next(100000, 1000000).ToString();
                Console.WriteLine("GameServer: check code for {0}: {1}", mobile, a.CheckCode);
            }
            else if ((op & BindBind) != 0 && (code == "" || mobile != a.PendingMobile || code != a.CheckCode))
                fail = "验证码错误";
            else if ((op & BindBind) != 0)
            {
                a.Mobile = mobile;
                a.CheckCode = null;
            }
            // WPServer_Bind_Mobile_Resp{bSuccess, dwUserId, byOP, bIsBinded, strOldMobile[16], strMobile[16], szResultInfo[128]}
            s.Send(3, 17, Body.Make(w =>
            {
                w.Write(fail == null);
                w.Write(a == null ? 0u : a.Id);
                w.Write(op);
                w.Write(a != null && a.Mobile != "");
                w.WriteStr("", 16);
                w.WriteStr(mobile, 16);
                w.WriteStr(fail ?? "", 128);
            }));
        }
    }
}
