namespace Eldeto.Common
{
    /// <summary>
    /// Holds one server id and declares no pack or unpack override of its own.
    /// </summary>
    public class WPServer_HallLock : BasePacker
    {
        /// @var INT serverId
        public int iServerId;
    }
}
