// Stand-in for the game's servers: the hall: the values it asks for at its start and entering a room (survey/net.md §3.3 C, D).
namespace GameServer
{
    public partial class Server
    {
        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchHall(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                default:
                    return false;
            }
        }
    }
}
