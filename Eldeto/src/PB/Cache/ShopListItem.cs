/*
 * Protobuf cache record for one shop item; the member numbers 1 to 14 are the wire tags, so
 * changing or reusing one breaks reading caches saved earlier. The three strings start as empty
 * strings, not null.
 */
using ProtoBuf;

namespace PB.Cache
{
    /// <summary>
    /// 单个商品的本地缓存(protobuf)
    /// </summary>
    [ProtoContract]
    public class ShopListItem
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int goodsId;
        [ProtoMember(3)] public int goodsNum;
        [ProtoMember(4)] public int goodsType;
        [ProtoMember(5)] public int param1;
        [ProtoMember(6)] public int param2;
        [ProtoMember(7)] public int param3;
        [ProtoMember(8)] public int param4;
        [ProtoMember(9)] public int payDiscount;
        [ProtoMember(10)] public int payPrice;
        [ProtoMember(11)] public int payType;
        [ProtoMember(12)] public string Name = string.Empty;
        [ProtoMember(13)] public string Desc = string.Empty;
        [ProtoMember(14)] public string UrlPic = string.Empty;
    }
}
