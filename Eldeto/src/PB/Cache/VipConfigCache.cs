using System.Collections.Generic;
using ProtoBuf;

namespace PB.Cache
{
    /// <summary>
    /// VIP列表的本地缓存(protobuf), 由 VipDataManager.VipConfigDataCache 转换
    /// </summary>
    [ProtoContract]
    public class VipConfigCache
    {
        /// <summary>
        /// Tag 1 is stored. A new object starts with an empty list, not null.
        /// </summary>
        [ProtoMember(1)] public List<VipConfigItem> Items = new List<VipConfigItem>();
    }
}
