namespace Eldeto.Common
{
    /// <summary>
    /// 道具ID
    /// </summary>
    public enum ENUM_PROPS_ID
    {
    }
}
