/*
 * Builds debug text from a heading plus one indented, index-tagged line per list item, using each
 * item's ToString; the two-argument overload always includes the items.
 */
using System.Collections.Generic;
using System.Text;

namespace Eldeto.Common
{
    /// <summary>
    /// 调试输出: 头部文字加列表各项
    /// </summary>
    public static class FmtHelper
    {
        public static string ToString<T>(string head, List<T> items)
        {
            return ToString<T>(head, items, true);
        }

        public static string ToString<T>(string head, List<T> items, bool withItems)
        {
            StringBuilder sb = new StringBuilder(head);
            // A null list, or withItems false, yields the heading alone.
            if (withItems && items != null)
            {
                for (int i = 0; i < items.Count; i++)
                    sb.AppendFormat("\n  [{0}] {1}", i, items[i]);
            }
            return sb.ToString();
        }
    }
}
