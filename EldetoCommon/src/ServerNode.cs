/*
 * Decodes one server list entry: five ushorts, two uints and a 32-byte name, 10+8+32 = 50 bytes,
 * matching _SIZE. The room properties each test one bit of wFlagId, so a flag of 0x03 marks both a
 * score room and a match room.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 服务器列表中的一项; wFlagId: 0x01 积分房, 0x02 比赛房
    /// </summary>
    [Serializable]
    public class ServerNode : BasePacker
    {
        public const int _SIZE = 50;
        public ushort wActID;
        public ushort wGameID;
        public ushort wUsers;
        public ushort wMaxUsers;
        public ushort wFlagId;
        public uint dwIP;
        public uint dwPort;
        private byte[] strServerName = new byte[32];

        public string ServerName { get { return Utils.Utf8BytesToUtf8String(strServerName); } }
        public bool isScoreRoom { get { return (wFlagId & 0x01) != 0; } }
        public bool isMatchRoom { get { return (wFlagId & 0x02) != 0; } }

        /// <summary>
        /// 货币类型: 0 积分, 1 金币
        /// </summary>
        public int GetMoneyType(ushort flag)
        {
            // Tests the flag passed in, not wFlagId: 0x03 gives 0 and 0x02 gives 1.
            return (flag & 0x01) != 0 ? 0 : 1;
        }

        protected override void unpackMsgBody()
        {
            unpackField(out wActID);
            unpackField(out wGameID);
            unpackField(out wUsers);
            unpackField(out wMaxUsers);
            unpackField(out wFlagId);
            unpackField(out dwIP);
            unpackField(out dwPort);
            // Fills the existing 32-byte name buffer in place.
            unpackField(strServerName);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1} {2} game={3} {4}/{5} flag={6}", base.ToString(), wActID, ServerName, wGameID, wUsers, wMaxUsers, wFlagId);
        }
    }
}
