/*
 * Holds the login name, nickname, failure text, password and sex of a quick registration task in
 * one mutable object, filled by the constructor.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 快速(填写)注册任务的变量
    /// </summary>
    public class VarRegisterQuickly
    {
        public string LoginName;
        public string NickName;
        public string FailInfo;
        public string Password;
        public bool Sex;

        public VarRegisterQuickly(string loginName, string nickName, string failInfo, string password, bool sex)
        {
            LoginName = loginName;
            NickName = nickName;
            FailInfo = failInfo;
            Password = password;
            Sex = sex;
        }
    }
}
