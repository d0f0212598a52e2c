/*
 * Fetches a web-hosted charge list (an XML file of item elements) for a game and product type, and
 * delivers it as one attribute Hashtable per item. The last good download is kept URL-escaped in
 * PlayerPrefs. When it exists, the handler gets that cached copy at once and the fresh download
 * only replaces the stored copy for next time; with no cache, the handler waits for the download.
 * DO wires this together and returns the coroutine the caller must run.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于处理web端的充值配置数据
/// </summary>
public class ShopWebHandle
{
    /// <summary>
    /// 获取配置处理 返回数据Table[id],id为充值节点id
    /// </summary>
    /// <param name="data"></param>
    public delegate void Handle(List<System.Collections.Hashtable> data);

    /// <summary>
    /// One PlayerPrefs key for every game and type, so each successful download overwrites the last
    /// whatever its type.
    /// </summary>
    const string TAG_SAVE = "gem_xml";
    const string BASE_URL = "http://payment.example/pay/";

    int mTypeId;
    Handle mDataHandle;
    /// <summary>
    /// Set only when nothing was cached, so the downloaded data reaches the handler exactly once.
    /// </summary>
    bool mIsFirstLoad;
    int mGameId = 214;

    public ShopWebHandle(int game, int type)
    {
        mGameId = game;
        mTypeId = type;
    }

    public static string IOSSubChannelID = "examplegame.1";

    /// <summary>
    /// 获取web后台数据
    /// </summary>
    /// <param name="game">游戏ID</param>
    /// <param name="type">商品类型ID</param>
    /// <param name="h"></param>
    /// <returns></returns>
    public static System.Collections.IEnumerator DO(int game, int type, Handle h)
    {
        ShopWebHandle self = new ShopWebHandle(game, type);
        // Get runs before the coroutine starts, so a cached list is delivered synchronously inside
        // DO.
        self.Get(h);
        return self.LoadXml();
    }

    public void Get(Handle h)
    {
        mDataHandle = h;
        if (string.IsNullOrEmpty(XML))
        {
            mIsFirstLoad = true;
        }
        else
        {
            // With a cache present the handler is called here and never again by LoadXml.
            h(ParseXml(XML));
        }
    }

    private void Log(string log)
    {
        FileLog.Log(log);
        DebugManager.Log(log);
    }

    private string BuildUrl()
    {

        // The query carries the product type and game id, then a platform-specific systype and
        // paytype; for example, an Android build appends systype=android and the Android pay type.
        string url = BASE_URL + "chargeinfo.aspx?&protype=" + mTypeId + "&gameid=" + mGameId;
        if (Application.platform == RuntimePlatform.Android)
        {
            url += "&systype=android&paytype=" + MallAndroidHelper.getAndroidPayType();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            url += "&systype=ios&paytype=" + MallIOSHelper.GetPayType();
            if (MallIOSHelper.isIAP())
            {
                // The sub-channel is sent only for in-app-purchase builds on iOS.
                url += "&subchannel=" + IOSSubChannelID;
            };
        }
        else
        {
            // Any platform other than Android or iPhone, including the editor, is reported as
            // Android paying by alipay.
            url += "&systype=android&paytype=alipay";
        }
        return url;
    }

    private string XML
    {
        // Stored URL-escaped and unescaped on read; an empty stored string means there is no
        // cache.
        get { return WWW.UnEscapeURL(PlayerPrefs.GetString(TAG_SAVE, string.Empty)); }
        set { PlayerPrefs.SetString(TAG_SAVE, WWW.EscapeURL(value)); }
    }

    private System.Collections.IEnumerator LoadXml()
    {
        string url = BuildUrl();
        Log("url=" + url);
        WWW www = new WWW(url);
        // Suspends the coroutine until the request finishes.
        yield return www;
        if (www.error == null)
        {

            Log("from www xml=" + www.text);
            List<System.Collections.Hashtable> data = ParseXml(www.text);
            // An empty parse (no itemid, or bad XML) neither overwrites the stored copy nor calls
            // the handler.
            if (data.Count > 0)
            {
                XML = www.text;
                if (mIsFirstLoad)
                {
                    Log("first load xml");
                    mDataHandle(data);
                }
                Log("save xml");
            }
        }
        else
        {
            Log("load xml error:" + www.error);
        }
    }

    /// <summary>
    /// 解析XML
    /// </summary>
    /// <param name="xml"></param>
    /// <returns></returns>
    /// <example>
    /// <charge>
    ///     <item  name="3000游戏币" price="100" props='1' count='1'/>
    ///     <item  name="3000游戏币" price="100" props='2' count='1'/>
    ///     <item  name="3000游戏币" price="100" props='3' count='1'/>
    ///     <item  name="3000游戏币" price="100" props='4' count='1'/>
    ///     <item  name="3000游戏币" price="100" props='6' count='1'/>
    ///     <item  name="3000游戏币" price="100" props='7' count='1'/>
    ///     <item  name="3000游戏币" price="100" props='8' count='1'/>
    ///     <item  name="3000游戏币" price="100" props='9' count='1'/>
    ///     <item  name="3000游戏币" price="100" props='10' count='1'/>
    /// </charge>
    /// </example>
    private List<System.Collections.Hashtable> ParseXml(string xml)
    {
        List<System.Collections.Hashtable> hashs = new List<System.Collections.Hashtable>();
        // Text lacking the substring itemid is rejected without parsing, returning an empty list.
        if (!xml.Contains("itemid"))
        {
            Log("xml not find itemid ，not parse！");
            return hashs;
        }
        try
        {
            Mono.Xml.SecurityParser sp = new Mono.Xml.SecurityParser();
            sp.LoadXml(xml);
            System.Security.SecurityElement se = sp.ToXml();
            int count = se.Children.Count;
            for (int i = 0; i < count; i++)
            {
                System.Security.SecurityElement v = (System.Security.SecurityElement)se.Children[i];
                // Each direct child becomes its attribute Hashtable, keyed by names such as
                // itemid, name, price, props and count; deeper elements are not read.
                hashs.Add(v.Attributes);
            }
        }
        catch (System.Exception eee)
        {
            // On a parse exception, the items gathered so far are still returned.
            Log("xml parse error:" + eee.Message);
        }
        return hashs;
    }

    private string TestXML()
    {
        return @"<charge>
                    <item itemid='1'  name='50000游戏币'   price='12' props='1' count='1'/>
                    <item itemid='2'  name='108000游戏币'  price='10' props='2' count='1'/>
                    <item itemid='3'  name='220000游戏币'  price='20' props='3' count='1'/>
                    <item itemid='4'  name='570000游戏币'  price='50' props='4' count='1'/>

                    <item itemid='6'  name='570000游戏币'  price='50' props='6' count='5'/>
                    <item itemid='7'  name='570000游戏币'  price='60' props='6' count='10'/>
                    <item itemid='8'  name='570000游戏币'  price='70' props='6' count='20'/>

                    <item itemid='7'  name='570000游戏币'  price='50' props='7' count='10'/>
                    <item itemid='8'  name='570000游戏币'  price='60' props='8' count='10'/>
                    <item itemid='8'  name='570000游戏币'  price='70' props='9' count='10'/>
                    <item itemid='8'  name='570000游戏币'  price='70' props='10' count='10'/>
              </charge>";
    }

}
