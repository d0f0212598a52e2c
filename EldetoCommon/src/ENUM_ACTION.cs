namespace Eldeto.Common
{
    /// <summary>
    /// 互动动作
    /// </summary>
    public enum ENUM_ACTION
    {
    }
}
