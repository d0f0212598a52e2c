// Stand-in for the game's servers: the third-party login (survey/net.md §3.3 B).
namespace GameServer
{
    public partial class Server
    {
        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchThirdParty(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                default:
                    return false;
            }
        }
    }
}
