namespace Eldeto.Common
{
    public class WPServer_CONNECT_GS : BasePacker
    {
        /// <summary>
        /// 10 bytes = IP 4 + port 4 + game id 2, which packMsgBody writes in this order.
        /// </summary>
        public const int _SIZE
            = 10;

        //ip as u32
        public uint m_dwIP;
        //port as w32
        public uint m_dwPort;
        //Which KindServer this Client To Request
        public ushort m_wGameID;

        //Pack package
        protected override void packMsgBody()
        {
            packField(m_dwIP);
            packField(m_dwPort);
            packField(m_wGameID);
        }
    }
}
