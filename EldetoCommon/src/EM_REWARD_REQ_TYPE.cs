namespace Eldeto.Common
{
    /// <summary>
    /// 任务奖励请求类型
    /// </summary>
    public enum EM_REWARD_REQ_TYPE
    {
    }
}
