/*
 * Shows a web image on this object's UISprite. Setting url draws at once if its bytes are already
 * in the static cache that all instances share; otherwise it starts a download coroutine, but only
 * while the object is active in the hierarchy, so an inactive object downloads nothing. A null or
 * empty url is stored and otherwise ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 网络图片: 设置 url 后下载 (同一地址只下载一次), 下载好后显示在本对象的 UISprite 上
/// </summary>
public class WebImage : MonoBehaviour
{
    private static readonly Dictionary<string, byte[]> mCache = new Dictionary<string, byte[]>();
    private string mUrl;

    public string url
    {
        get { return mUrl; }
        set
        {
            mUrl = value;
            if (string.IsNullOrEmpty(value))
                return;
            if (mCache.ContainsKey(value))
                Draw(value);
            else if (gameObject.activeInHierarchy)
                StartCoroutine(Download(value));
        }
    }

    /// <summary>
    /// 换成 (或重新显示) 指定地址的图片
    /// </summary>
    public void Replace(string u)
    {
        url = u;
    }

    IEnumerator Download(string u)
    {
        WWW www = new WWW(u);
        yield return www;
        if (www.error != null)
        {
            Debug.LogWarning("WebImage load " + u + " error: " + www.error);
            yield break;
        }
        mCache[u] = www.bytes;
        // The bytes are cached in any case, but only a url that is still current gets drawn.
        if (u == mUrl)
            Draw(u);
    }

    void Draw(string u)
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null)
            sprite.spriteName = u;
    }
}
