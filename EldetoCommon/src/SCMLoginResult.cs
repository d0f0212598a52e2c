/*
 * Collects a login outcome with the server's return and user data. ErrorInfo uses the server's
 * text only when LoginRet is present and reports failure; otherwise it falls back to FailInfo,
 * which starts as an empty string.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 登录结果 (1, 2)
    /// </summary>
    public class SCMLoginResult
    {
        public bool Success;
        public string FailInfo = "";
        public int ErrorCode;
        public int Timeout;
        public WPServer_Login_Ret LoginRet;
        public WPServer_Login_UserData UserData;

        public SCMLoginResult(bool success)
        {
            Success = success;
        }

        /// <summary>
        /// 服务器给出的失败原因, 没有时为本地的失败原因
        /// </summary>
        public string ErrorInfo
        {
            get { return LoginRet != null && !LoginRet.Success ? LoginRet.FailInfo : FailInfo; }
        }

        public override string ToString()
        {
            return string.Format("SCMLoginResult: {0}, {1}, err={2}, timeout={3}", Success, ErrorInfo, ErrorCode, Timeout);
        }
    }
}
