// Stand-in for the game's servers: the game table: chat lines, faces and the player card (survey/game.md §1.18-1.21).
namespace GameServer
{
    public partial class Server
    {
        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchChat(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                default:
                    return false;
            }
        }
    }
}
