/*
 * Holds a room, a station and a 33-byte gamePSW buffer as plain fields.
 */
namespace Eldeto.Common
{
	public class WP_WPServer_ComeInRoom_PSW : BasePacker
	{
		public ushort roomID;

		public byte roomStation;

		public byte[] gamePSW = new byte[33];
	}
}
