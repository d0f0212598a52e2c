namespace Eldeto.Common
{
    /// <summary>
    /// 比赛界面更新提示类型
    /// </summary>
    public enum eUiHintUpdate
    {
    }
}
