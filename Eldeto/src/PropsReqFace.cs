/// <summary>
/// 发送魔法表情的请求
/// </summary>
public class PropsReqFace
{
    /// <summary>
    /// Same value as PropsFaceEvents.m_faceIndex for the clicked face.
    /// </summary>
    public int iconmainid;      // 表情序号
}
