// Stand-in for the game's servers: the shop, the mall, VIP and props (survey/shop.md).
namespace GameServer
{
    public partial class Server
    {
        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchShop(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                default:
                    return false;
            }
        }
    }
}
