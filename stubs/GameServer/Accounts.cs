// Stand-in for the game's servers: the accounts, kept in memory only.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public class Account
    {
        public uint Id;
        public string LoginName;
        public string NickName;
        public string PswMd5;       // lower-case hex MD5 of the lower-cased password, as the client sends it
        public int Money = 10000;
        public int Score = 2000;
        public long Honour;
        public int GoldIngots = 500;    // gems, spent in the shop
        public byte Logo = 1;
        public byte Sex = 1;
        public int Won, Lost;       // games won and lost
        public bool PswChanged;     // the password was changed since the account was made
        public string Mobile = "";  // the bound mobile number, "" when none
        public string PendingMobile, CheckCode;     // the number a check code was sent for, and that code
        public int GoldPoint;           // gold points (金券), for the real goods
        public int Vip, VipExpired;     // the VIP card owned (0 none) and its end (server seconds)
        public List<PropItem> Props = Server.StartingProps();
    }

    /// <summary>
    /// The accounts: the test account (ELDETO_TEST_USER / ELDETO_TEST_PASSWORD, default test / 123456, its coins
    /// ELDETO_TEST_SCORE, default an account's own) plus those created by registration. Login names are compared
    /// without regard to case.
    /// </summary>
    public class Accounts
    {
        public const string TestNickName = "测试玩家";

        private readonly object m_lock = new object();
        private readonly Dictionary<string, Account> m_byName = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<uint, Account> m_byId = new Dictionary<uint, Account>();
        private uint m_nextId = 1001;

        public Accounts()
        {
            Account test = Add(Env("ELDETO_TEST_USER", "test"), TestNickName, Env("ELDETO_TEST_PASSWORD", "123456"));
            test.Score = int.Parse(Env("ELDETO_TEST_SCORE", test.Score.ToString()));
        }

        private static string Env(string name, string dflt)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? dflt : v;
        }

        /// <summary>What the client puts in WPServer_Login.psw (CSecurity.GameLoginPwdEncode).</summary>
        public static string PswMd5(string password)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes((password ?? "").ToLowerInvariant()));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>A new account; null when the name is empty or taken.</summary>
        public Account Add(string loginName, string nickName, string password)
        {
            if (string.IsNullOrEmpty(loginName))
                return null;
            lock (m_lock)
            {
                if (m_byName.ContainsKey(loginName))
                    return null;
                Account a = new Account
                {
                    Id = m_nextId++,
                    LoginName = loginName,
                    NickName = string.IsNullOrEmpty(nickName) ? loginName : nickName,
                    PswMd5 = PswMd5(password),
                };
                m_byName[a.LoginName] = a;
                m_byId[a.Id] = a;
                return a;
            }
        }

        /// <summary>A guest account: login name "GOLD_" + id, nickname "游客" + id.</summary>
        public Account AddGuest(string password)
        {
            lock (m_lock)
            {
                while (true)
                {
                    uint id = m_nextId;
                    Account a = Add("GOLD_" + id, "游客" + id, password);
                    if (a != null)
                        return a;
                    m_nextId++;     // "GOLD_<id>" was taken by a chosen name: try the next id
                }
            }
        }

        /// <summary>Gives the account a new login name; false when that name is taken by another account.</summary>
        public bool Rename(Account a, string loginName)
        {
            lock (m_lock)
            {
                Account other;
                if (m_byName.TryGetValue(loginName, out other) && other != a)
                    return false;
                m_byName.Remove(a.LoginName);
                a.LoginName = loginName;
                m_byName[loginName] = a;
                return true;
            }
        }

        public Account ByName(string loginName)
        {
            lock (m_lock)
            {
                Account a;
                return m_byName.TryGetValue(loginName ?? "", out a) ? a : null;
            }
        }

        public Account ById(uint id)
        {
            lock (m_lock)
            {
                Account a;
                return m_byId.TryGetValue(id, out a) ? a : null;
            }
        }
    }
}
