/*
 * Collects login reward entries across packets in static state that every caller shares.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Common
{
    /// <summary>
    /// 汇总后的登录奖励配置
    /// </summary>
    public static class WPServer_RespLoginPriseInfoAll
    {
        private static bool _isEnd;
        public static List<PerfectAwardUnit> Items = new List<PerfectAwardUnit>();

        public static bool IsEnd
        {
            get
            {
                return _isEnd;
            }
        }

        public static void AddItems(List<PerfectAwardUnit> items, bool isBegin, bool isEnd)
        {
            // A begin packet starts a new list and other packets append to it; IsEnd copies only
            // the latest packet's flag. Example: 3 items with begin, then 2 with end, leaves 5
            // items and IsEnd true.
            if (isBegin)
            {
                Items = new List<PerfectAwardUnit>();
            }
            Items.AddRange(items);
            _isEnd = isEnd;
        }
    }
}
