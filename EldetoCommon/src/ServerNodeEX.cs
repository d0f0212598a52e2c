/*
 * Reads one server's ID and its Level (1 to 3) from a message body; _SIZE 6 is the ushort's 2
 * bytes plus the int's 4.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 服务器的场次: Level 1..3
    /// </summary>
    [Serializable]
    public class ServerNodeEX : BasePacker
    {
        public const int _SIZE = 6;
        public ushort wServerID;
        public int Level;

        protected override void unpackMsgBody()
        {
            unpackField(out wServerID);
            unpackField(out Level);
        }
    }
}
