/*
 * Stores DataCacheSerialize objects in PlayerPrefs as base64 text under keys prefixed with
 * "DataCache_". Every write is saved immediately. Set with null deletes the entry. Get rebuilds a
 * new T through SetBytes and returns the default when the entry is missing, empty, not valid
 * base64, or rejected.
 */
using System;
using UnityEngine;

/// <summary>
/// 配置数据的本地缓存, 以 base64 存在 PlayerPrefs 中, 重启后仍在
/// </summary>
public static class DataCache
{
    const string KEY_PREFIX = "DataCache_";

    public static void Set(string key, DataCacheSerialize data)
    {
        if (data == null)
        {
            PlayerPrefs.DeleteKey(KEY_PREFIX + key);
        }
        else
        {
            PlayerPrefs.SetString(KEY_PREFIX + key, Convert.ToBase64String(data.GetBytes()));
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 取缓存, 没有或还原失败时返回 def
    /// </summary>
    public static T Get<T>(string key, T def = null) where T : DataCacheSerialize, new()
    {
        string str = PlayerPrefs.GetString(KEY_PREFIX + key, string.Empty);
        if (string.IsNullOrEmpty(str))
        {
            return def;
        }
        try
        {
            T data = new T();
            // A false from SetBytes and a thrown decoding error both end at the default return
            // below.
            if (data.SetBytes(Convert.FromBase64String(str)))
            {
                return data;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("DataCache.Get(" + key + "): " + e.Message);
        }
        return def;
    }
}
