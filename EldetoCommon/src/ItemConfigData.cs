/*
 * Fieldless list element whose GetSize of 0 leaves ItemsHelper's read offset unchanged.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 道具配置(HeadBodyTail元素), 字段未用
    /// </summary>
    [Serializable]
    public class ItemConfigData : BasePacker, ISelfSize
    {
        public int GetSize() { return 0; }
    }
}
