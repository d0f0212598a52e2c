/*
 * Protobuf cache record for one VIP level; the member numbers are wire tags that must stay stable
 * for saved caches, and the strings and icon list start empty instead of null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PB.Cache
{
    /// <summary>
    /// 单个VIP等级的本地缓存(protobuf)
    /// </summary>
    [ProtoContract]
    public class VipConfigItem
    {
        [ProtoMember(1)] public int Id;
        [ProtoMember(2)] public int GoodsId;
        [ProtoMember(3)] public string Name = string.Empty;
        [ProtoMember(4)] public string IconUrl = string.Empty;
        [ProtoMember(5)] public int Price;
        [ProtoMember(6)] public int PropDiscount;
        [ProtoMember(7)] public int JettonDiscount;
        [ProtoMember(8)] public List<string> ClassRightIcons = new List<string>();
    }
}
