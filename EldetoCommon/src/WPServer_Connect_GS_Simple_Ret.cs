/*
 * Holds the reply to the simple connect request. unpackMsgBody reads one 4-byte int into iRes,
 * which matches _SIZE. Success is true only for 0, so -1 or any other value gives false and an x
 * in ToString.
 */
namespace Eldeto.Common
{
    public class WPServer_CONNECT_GS_Simple_Ret : BasePacker
    {
        public enum _RES : int
        {
            eSuccess = 0,
            eFail = -1
        }

        public const int _SIZE
            = 4;

        //Request Result
        public int iRes;

        //Unpack
        protected override void unpackMsgBody()
        {
            unpackField(ref iRes);
        }

        public bool Success
        {
            get
            {
                return iRes == (int)_RES.eSuccess;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}({2})", base.ToString(),
                iRes, Success ? "v" : "x");
        }
    }
}
