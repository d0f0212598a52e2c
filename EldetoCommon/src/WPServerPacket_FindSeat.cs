/*
 * Builds outgoing seat-finding requests. Each class stores a request code and, when packed, writes
 * its byte fields in declaration order. The basic form carries only the code. The extended form
 * adds extra codes and also carries the room and seat the player held when the connection dropped.
 */
using System;
namespace Eldeto.Common
{
	//
	//对座
	//

	[Serializable]
    public class WP_WPServerFindSeat : BasePacker
	{
		/// <summary>
		/// Matches the packed body: one byte.
		/// </summary>
		public const int _SIZE = 1;

		//
		//对座请求 

		public enum OP
		{
			EM_FINDSEAT_NORMAL =	0,	//寻找位置
			EM_FINDSEAT_ALL =	1,	//全部对座
		};
		public byte	byRequest;	//寻位标志
		protected override void packMsgBody()
		{
			packField(byRequest);
		}

		public WP_WPServerFindSeat(byte request)
		{
			byRequest = request;		
		}

		/// <summary>
		/// Every enum value fits in a byte, so the cast keeps the code unchanged.
		/// </summary>
		public WP_WPServerFindSeat(OP request)
		{
			byRequest = (byte)request;		
		}
	}

    [Serializable]
    public class WP_WPServerFindSeatEx : BasePacker
    {
        /// <summary>
        /// Three single-byte fields, written as request, room, seat; the receiver reads them by
        /// position, so reordering them breaks the message.
        /// </summary>
        public const int _SIZE = 3;

        //
        //对座请求 

        public enum OP
        {
            EM_FINDSEAT_NORMAL = 0,	//寻找位置
            EM_FINDSEAT_ALL = 1,	//全部对座
            EM_CHANGE_SEAT = 2,	//换座，服务器会安排一个新的位置，和老位置不一样
            EM_FINDSEAT_CIRCLE = 3, //循环寻位
            EM_CHANGE_SEAT_EX = 4,  //扩展换座
        };

        public byte byRequest;	//寻位标志
        public byte byLastRoomID;   // 游戏过程中掉线时的roomid
        public byte byLastRoomStationID;    //  游戏过程中掉线时的座位ID
        protected override void packMsgBody()
        {
            packField(byRequest);
            packField(byLastRoomID);
            packField(byLastRoomStationID);
        }
        /// <summary>
        /// When room and seat are omitted, they are sent as 0.
        /// </summary>
        public WP_WPServerFindSeatEx(byte request, byte lastRoomId = 0, byte lastRoomStationId = 0)
        {
            byRequest = request;
            byLastRoomID = lastRoomId;
            byLastRoomStationID = lastRoomStationId;
        }
        public WP_WPServerFindSeatEx(OP request, byte lastRoomId = 0, byte lastRoomStationId = 0)
            : this((byte)request, lastRoomId, lastRoomStationId)
        {
        }
    }
}
