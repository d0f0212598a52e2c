// Stand-in for the game's servers: the third-party login. The platform account is the
// special input that the phone's sign-in answered with; its first sign-in creates a game account named after it,
// later ones log in to that account. The platform account ELDETO_PLATFORM_REFUSED names is refused.
// Binding a local account (the request's id and psw) is not stood in for.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
    public partial class Server
    {
        public const int ThirdPartyRefused = -1;    // WPServer_Login_Ret.iRes: the client shows strFailInfo

        /// <summary>The platform account this server refuses ("" = none).</summary>
        public string RefusedPlatformAccount = Environment.GetEnvironmentVariable("ELDETO_PLATFORM_REFUSED") ?? "";

        private readonly Dictionary<string, Account> m_platformAccounts = new Dictionary<string, Account>();

        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchThirdParty(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                case (3, 10):   // WPServer_Login_3rdParty
                    onLogin3rdParty(s, r);
                    return true;
                default:
                    return false;
            }
        }

        private void onLogin3rdParty(Session s, BodyReader r)
        {
            r.Str(2 + 2 + 33 + 33 + 16 + 65 + 256);    // wLoginType, wThirdPartyType, psw, id, bindCode, machineNumber, common: not used
            string special = r.Str(256);
            if (special == RefusedPlatformAccount)
            {
                s.Send(3, 6, Body.Make(w => { w.Write(ThirdPartyRefused); w.Write(0u); w.WriteStr("该第三方账号已被禁止登录", 128); }));
                return;
            }
            Account a;
            bool created = false;
            lock (m_platformAccounts)
            {
                if (!m_platformAccounts.TryGetValue(special, out a))
                {
                    string password = Guid.NewGuid().ToString("N").Substring(0, 16);
                    a = Accounts.Add(special, special, password) ?? Accounts.AddGuest(password);
                    m_platformAccounts[special] = a;
                    created = true;
                }
            }
            acceptLogin(s, a);
            // WPServer_3rdPartyData_Special and _Common{byState, info[1024]}; _Proxy{byState, pswMd5[33], name[33], info[958]}
            s.Send(3, 12, Body.Make(w => { w.Write((byte)0); w.WriteStr(JsonSerializer.Serialize(new { uid = a.Id, account = special }), 1024); }));
            s.Send(3, 11, Body.Make(w => { w.Write((byte)0); w.WriteStr(JsonSerializer.Serialize(new { state = created ? 2 : 1 }), 1024); }));
            s.Send(3, 13, Body.Make(w => { w.Write((byte)0); w.WriteStr(a.PswMd5, 33); w.WriteStr(a.LoginName, 33); w.WriteZeros(958); }));
        }
    }
}
