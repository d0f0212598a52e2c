/*
 * Holds a single public roomStation byte as its only field.
 */
namespace Eldeto.Common
{
	public class WPServer_RoomMaster : BasePacker
	{
		public byte roomStation;
	}
}
