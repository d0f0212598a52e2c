/*
 * Holds the fields of a quick registration task as a class, so that response handlers change the
 * same object the task sees.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 快速注册任务的变量(应答处理函数直接改它, 所以是类)
    /// </summary>
    public class VarFastReg
    {
        public string LoginName;
        public string NickName;
        public string FailInfo;
        public string Password;
        public bool Sex;

        public VarFastReg(string loginName, string nickName, string failInfo, string password, bool sex)
        {
            LoginName = loginName;
            NickName = nickName;
            FailInfo = failInfo;
            Password = password;
            Sex = sex;
        }

        /// <summary>
        /// Makes a new object with the same field values, so later changes to one do not affect the
        /// other. A null argument throws.
        /// </summary>
        public static VarFastReg Clone(VarFastReg var)
        {
            return new VarFastReg(var.LoginName, var.NickName, var.FailInfo, var.Password, var.Sex);
        }
    }
}
