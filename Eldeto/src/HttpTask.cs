/// <summary>
/// 任务结果(SCMTaskResult.TaskType)
/// </summary>
public class HttpTask
{
    // 带错误码的任务结果
    public const byte USER_HTTP_REGIST = 192;
}
