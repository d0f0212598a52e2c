/*
 * Decodes the reply to a hall login. unpackMsgBody reads a 4-byte status into iRes and then 128
 * bytes of failure text, and 4 + 128 = 132 matches _SIZE. Result casts the status to _RES, Success
 * tests for 0, and FailInfo decodes the private buffer as UTF-8.
 */
namespace Eldeto.Common
{
    public class WPServer_HallLogin_Ret : BasePacker
    {

        public const int _SIZE = 132;

        //Request Result
        public enum _RES : int
        {
            eFail = -1,           // Fail
            eSuccess = 0,       // Success
            eFailFull = 1,   // Fail for room full
            eFailAlarm = 2    // Fail for not care
        }

        public int iRes;
        public _RES Result
        {
            get
            {
                // A status with no named member, such as 5, still casts and prints as the plain
                // number.
                return (_RES)iRes;
            }
        }

        public bool Success
        {
            get
            {
                return iRes == (int)_RES.eSuccess;
            }
        }

        //@var return about fail info
        private byte[] szFailInfo = new byte[128];

        public string FailInfo
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(szFailInfo);
            }
        }

        protected override void unpackMsgBody()
        {
            unpackField(ref iRes);
            unpackField(szFailInfo);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}({2}), {3}", base.ToString(), iRes, Result, Success ? "SUCCESS" : FailInfo);
        }
    }

}
