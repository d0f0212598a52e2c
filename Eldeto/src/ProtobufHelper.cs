/*
 * Converts objects to and from protobuf bytes with protobuf-net's default type model. Deserialize
 * does not throw: null input or any read error returns the given default, and errors are logged as
 * warnings.
 */
using System;
using System.IO;
using ProtoBuf.Meta;
using UnityEngine;

/// <summary>
/// protobuf 序列化 (PB.Cache.* 的本地缓存)
/// </summary>
public static class ProtobufHelper
{
    public static byte[] Serialize(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            RuntimeTypeModel.Default.Serialize(ms, obj);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// 反序列化, 数据为空或损坏时返回 def
    /// </summary>
    public static T Deserialize<T>(byte[] bytes, T def = null) where T : class
    {
        if (bytes == null)
        {
            return def;
        }
        try
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                // The cast is inside the try, so a type mismatch also returns def.
                return (T)RuntimeTypeModel.Default.Deserialize(ms, null, typeof(T));
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("ProtobufHelper.Deserialize<" + typeof(T).Name + ">: " + e.Message);
            return def;
        }
    }
}
