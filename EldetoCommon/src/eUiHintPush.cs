namespace Eldeto.Common
{
    /// <summary>
    /// 比赛推送提示类型
    /// </summary>
    public enum eUiHintPush
    {
    }
}
