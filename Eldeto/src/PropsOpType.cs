/// <summary>
/// 道具效果(服务器的效果ID), Props.check 查询玩家身上是否有该效果
/// </summary>
public enum PropsOpType
{
    /// <summary>
    /// Values are server effect IDs, so they must not be renumbered.
    /// </summary>
    PaiSpark = 1,       // 出牌闪光
    FacePackReq = 2     // 魔法表情包
}
