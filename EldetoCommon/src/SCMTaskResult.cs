/*
 * Plain carrier for a task outcome: the constructor stores its four arguments as given, and
 * ToString prints success, type number, Info and ErrorCode in that order, with string.Format
 * showing a null string as empty text.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 任务结果 (1, 252): TaskType 1 连接失败, 160 一般, 162 换桌, 163 进房间, 164-167 手机注册, 168 快速注册, 192 错误码
    /// </summary>
    public class SCMTaskResult
    {
        public bool Success;
        public byte TaskType;
        public string Info;
        public string ErrorCode;

        public SCMTaskResult(bool success, byte taskType, string info, string errorCode)
        {
            Success = success;
            TaskType = taskType;
            Info = info;
            ErrorCode = errorCode;
        }

        public override string ToString()
        {
            return string.Format("SCMTaskResult: {0}, type={1}, {2}, {3}", Success, TaskType, Info, ErrorCode);
        }
    }
}
