using Eldeto.Upgrade;

namespace PushPopManagerLib
{
    /// <summary>
    /// 通用的牌局阶段, 换算成本游戏的状态
    /// </summary>
    public static class GameState
    {
        // 牌局已开始(发牌起), 玩家已在打牌的位置
        public const emGameStateUG READY = emGameStateUG.gsDealCard;
    }
}
