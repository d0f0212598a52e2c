/*
 * Protobuf shop list cache; the ProtoMember numbers are the wire tags, so they must stay the same
 * for saved data to read back.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PB.Cache
{
    /// <summary>
    /// 商店列表的本地缓存(protobuf), 由 UiShopListConfig 转换
    /// </summary>
    [ProtoContract]
    public class ShopListConfig
    {
        [ProtoMember(1)] public int iType;
        [ProtoMember(2)] public int iVer;
        [ProtoMember(3)] public int ShopType;
        [ProtoMember(4)] public List<ShopListItem> Items = new List<ShopListItem>();
    }
}
