/*
 * Fieldless list element; its GetSize of 0 leaves ItemsHelper's offset where it was.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 邮件(HeadBodyTail元素), 字段未用
    /// </summary>
    [Serializable]
    public class MailNode : BasePacker, ISelfSize
    {
        public int GetSize() { return 0; }
    }
}
