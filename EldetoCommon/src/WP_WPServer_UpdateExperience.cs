/*
 * Declares an experience snapshot type and a message that pairs a user ID and an experience fee
 * with one nested snapshot.
 */
namespace Eldeto.Common
{
	public class NOW_EXPERIENCE : BasePacker
	{
		public uint dwBeginExperience;

		public ushort wThisExperience;

		public ushort wCurrExperience;

		public byte byDegreeID;
	}

	public class WP_WPServer_UpdateExperience : BasePacker
	{
		public uint _userID;

		public int eExperienceFee;

		public NOW_EXPERIENCE nowItem;
	}
}
