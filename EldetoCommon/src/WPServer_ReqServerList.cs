/*
 * Carries one 2-byte request type. packMsgBody and unpackMsgBody use the same field, so this class
 * serves both sending and receiving.
 */
using Eldeto.Common;

namespace Eldeto.Common
{
    public class WPServer_ReqServerList : BasePacker
    {
        public const int _SIZE
            = 2;

        /// @var WORD Request for kind item types
        public ushort wReqtype;

        protected override void packMsgBody()
        {
            packField(wReqtype);
        }

        protected override void unpackMsgBody()
        {
            unpackField(ref wReqtype);
        }
    }
}
