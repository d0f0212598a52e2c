// Stand-in for the game's servers: the game table: chat lines, faces and the player card.

namespace GameServer
{
    public partial class Server
    {
        // WPServer_SayIconResp.iResult
        public const int SayIconOk = 0, SayIconFailed = 2;

        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchChat(Session s, byte idMain, byte idSub, BodyReader r)
        {
            switch ((idMain, idSub))
            {
                case (3, 86):   // WPServer_HALL_UserChat{_srcUser, r, g, b, strData[256]} -> the same to the table, from the sender
                    if (s.Account != null)
                        sendToTable(s, 86, Body.Make(w => { w.Write(s.Account.Id); w.Write(r.Data, 4, r.Data.Length - 4); }));
                    return true;
                case (3, 184):  // WPServer_SayIconReq{iIconMainID, iIconSubID} -> SayIconResp{iResult}; WPServer_SayIcon{dwUserID, ...} to the table
                {
                    int main = r.I32(), sub = r.I32();
                    bool ok = s.Account != null && hasFacePack(s.Account);
                    s.Send(3, 185, Body.Make(w => w.Write(ok ? SayIconOk : SayIconFailed)));
                    if (ok)
                        sendToTable(s, 186, Body.Make(w => { w.Write(s.Account.Id); w.Write(main); w.Write(sub); }));
                    return true;
                }
                default:
                    return false;
            }
        }

        /// <summary>To every connection seated at the sender's table; the stand-in's players there have none.</summary>
        private void sendToTable(Session s, byte idSub, byte[] body)
        {
            Table t = TableOf(s.Account);
            if (t != null)
                t.Broadcast(3, idSub, body);
        }
    }
}
