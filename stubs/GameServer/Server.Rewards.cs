// Stand-in for the game's servers: rewards, tasks and coin updates (survey/shop.md J8-J11).
namespace GameServer
{
    public partial class Server
    {
        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchRewards(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                default:
                    return false;
            }
        }
    }
}
