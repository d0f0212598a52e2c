/*
 * Builds the connect request for the simple scheme. The constructor sets the address, port and
 * game id, and packMsgBody writes them in that order as 4 + 4 + 2 = 10 bytes, which matches _SIZE.
 * ToString shows the address through Utils.IpString and leaves out the game id.
 */
namespace Eldeto.Common
{
    public class WPServer_CONNECT_GS_SIMPLE : BasePacker
    {
        public const int _SIZE
            = 10;

        //ip as u32
        public uint m_dwIP;
        //port as w32
        public uint m_dwPort;
        //Which KindServer this Client To Request
        public ushort m_wGameID;

        public WPServer_CONNECT_GS_SIMPLE(uint ip, uint port, ushort gameId)
        {
            m_dwIP = ip;
            m_dwPort = port;
            m_wGameID = gameId;
        }

        //Pack package
        protected override void packMsgBody()
        {
            packField(m_dwIP);
            packField(m_dwPort);
            packField(m_wGameID);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}:{2}", base.ToString(), Utils.IpString(m_dwIP), m_dwPort);
        }
    }
}
