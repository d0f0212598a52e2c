/*
 * Fieldless list element; GetSize returns 0, so ItemsHelper's offset stays put.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 道具效果配置(HeadBodyTail元素), 字段未用
    /// </summary>
    [Serializable]
    public class ItemEffect : BasePacker, ISelfSize
    {
        public int GetSize() { return 0; }
    }
}
