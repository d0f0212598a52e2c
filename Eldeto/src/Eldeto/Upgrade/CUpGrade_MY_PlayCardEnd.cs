/*
 * Message for the end of a played card: per-user hand cards, the new game state and the new first
 * and max players. The constructor fills the array with one BITCards per user slot so unpacking
 * writes into existing objects.
 */
using Eldeto.Common;

namespace Eldeto.Upgrade
{
    // 玩牌完成
    public class CUpGrade_MY_PlayCardEnd : BasePacker
    {
        public const int _SIZE = 61;
        public BITCards[] m_MyHandCards;
        public emGameStateUG m_GameState;
        public byte m_NewFirstPlayer;
        public byte m_NewMaxPlayer;

        public CUpGrade_MY_PlayCardEnd()
        {
            m_MyHandCards = new BITCards[UpgradeMsgs._CUpGrade_MAX_USERS];
            for (int i = 0; i < UpgradeMsgs._CUpGrade_MAX_USERS; i++) m_MyHandCards[i] = new BITCards();
        }

        protected override void packMsgBody()
        {
            // Fields are written and read in the same order. Changing one method alone would
            // misalign the binary layout.
            packField(m_MyHandCards);
            packField(m_GameState);
            packField(m_NewFirstPlayer);
            packField(m_NewMaxPlayer);
        }
        protected override void unpackMsgBody()
        {
            unpackField(m_MyHandCards);
            unpackField(ref m_GameState);
            unpackField(ref m_NewFirstPlayer);
            unpackField(ref m_NewMaxPlayer);
        }
    }
}
