/*
 * FailInfo forwards the fast-registration data's text and returns an empty string when no data is
 * attached.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 快速注册结果 (1, 4)
    /// </summary>
    public class SCMFastRegResult
    {
        public bool Success;
        public VarFastReg ResData;

        public string FailInfo
        {
            get { return ResData != null ? ResData.FailInfo : ""; }
        }
    }
}
