/*
 * Client-side room handler that reacts to server room messages by updating static HallLogic state,
 * and sends room requests through the shared SyComPacker. HandleMessages takes a fixed set of
 * sub-ids under WPS_SERVER_MSG and routes each to a handler that casts the payload to its message
 * type. The handlers record the player's table, chair and zero-based station, the reconnect flag
 * and the table's user list. Stations arrive one-based and are stored minus one. Each send method
 * builds a request object and returns SendMsg's result.
 */
using System.Collections.Generic;

namespace Eldeto.Common
{
    public class RoomModule : BaseModule
    {
        /// <summary>
        /// The only instance, since the constructor is private; packer is bound to
        /// SyComPacker.Singleton when this instance is built.
        /// </summary>
        public static readonly RoomModule Singleton = new RoomModule();
        private SyComPacker packer = SyComPacker.Singleton;

        private RoomModule()
        {
        }

        /// <summary>
        /// Returns false for every sub-id listed under WPS_SERVER_MSG, whether or not it has a
        /// handler, and true for anything else, including every other idMain. Handlers cast obj
        /// directly, so a payload of the wrong type throws InvalidCastException.
        /// </summary>
        protected override bool HandleMessages(ref byte idMain, ref byte idSub, ref object obj)
        {
            bool noOtherHandle = true;
            switch(idMain)
            {
            case WpMsgs.WPS_SERVER_MSG: // MDM_HALL_TO_ROOM
                switch (idSub)
                {
                case WpMsgs.WP_MSG_ID_HALL_FINDSEAT_RES:
                    OnMsgFindSeatRes(obj);
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_SELF_COMEIN_ROOM:
                    OnMsgSelfComeInRoom(obj);
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_USERCOMEINROOM_EX:
                    OnMsgUserComeInRoom(obj);
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_COMEINROOM_FAIL:
                    OnMsgComeInRoomFail(obj);
                    noOtherHandle = false;
                    break;
                // Taken without any state change.
                case WpMsgs.WP_MSG_ID_HALL_COMEINROOM_FAIL21:
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_USERREADY:
                    OnMsgHallUserReady(obj);
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_GAMEBEGIN:
                    OnMsgHallGameBegin(obj);
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_GAMEEND:
                    OnMsgHallGameEnd(obj);
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_TABLEUSER_EX:
                    OnMsgRespTableUser(obj);
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_USERLEFTROOM:
                    OnMsgUserLeftRoom(obj);
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_CUTUSER_RETURN:
                    OnMsgHallCutuserReturn(obj);
                    noOtherHandle = false;
                    break;
                // These three sub-ids are taken here without a handler or any state change.
                case WpMsgs.WP_MSG_ID_HALL_YOULEFTROOM_SCORE:
                case WpMsgs.WP_MSG_ID_HALL_UPDATEEMONEY:
                case WpMsgs.WP_MSG_ID_ROOM_USERCHAT:
                    noOtherHandle = false;
                    break;
                case WpMsgs.WP_MSG_ID_HALL_YOULEFTROOM:
                    noOtherHandle = false;
                    OnMsgYouLeftRoom(obj);
                    break;
                default: //meaning the message is stilled used in game protocols.
                    break;
                }
                break;
            default:
                break;
            }
            return noOtherHandle;
        }

        private void OnMsgHallCutuserReturn (object obj)
        {
            WP_WPServe_CutUser_Return cutRetVal = (WP_WPServe_CutUser_Return)obj;
            // Stores the station in zero-based form along with the room id, and marks the session
            // as returning after a cut; OnMsgYouLeftRoom clears that flag again.
            HallLogic.curr_station = (byte)(cutRetVal.roomStation - 1);
            HallLogic.curr_roomid = cutRetVal.roomID;
            HallLogic.IsCutUserReturn = true;
        }

        private void OnMsgFindSeatRes(object obj)
        {
            WP_WPServerFindSeatRes findseat = (WP_WPServerFindSeatRes)obj;
            // A zero in either field leaves HallLogic untouched. Otherwise the room id goes into
            // curr_table, the one-based station into curr_chair and its zero-based form into
            // curr_station. For example, station 2 gives curr_chair 2 and curr_station 1.
            if (findseat.byRoomID != 0 && findseat.byRoomStation != 0)
            {
                HallLogic.curr_table = findseat.byRoomID;
                HallLogic.curr_chair = findseat.byRoomStation;
                HallLogic.curr_station = (byte)(findseat.byRoomStation - 1);
            }
        }

        private void OnMsgUserComeInRoom(object obj)
        {
            WP_WPServe_UserComeInRoomEX userIn = (WP_WPServe_UserComeInRoomEX)obj;
            // Only the local player's entry updates curr_station; arrivals of other users are
            // taken with no effect.
            if (userIn.userID == HallLogic.m_selfinfo.dwUserID)
            {
                HallLogic.curr_station = (byte)(userIn.roomStation - 1);
            }
        }

        private void OnMsgSelfComeInRoom(object obj)
        {
            WP_WPServe_SelfComeInRoom roomSelfIn = (WP_WPServe_SelfComeInRoom)obj;
            // Same self-check as OnMsgUserComeInRoom, so a payload naming another user changes
            // nothing.
            if (roomSelfIn.userID == HallLogic.m_selfinfo.dwUserID)
            {
                HallLogic.curr_station = (byte)(roomSelfIn.roomStation - 1);
            }
        }

        private void OnMsgWatchUserComeInRoom(object obj)
        {
            WP_WPServe_UserComeInRoom userIn = (WP_WPServe_UserComeInRoom)obj;
        }

        private void OnMsgUserLeftRoom(object obj)
        {
            WP_WPServer_UserLeftRoom userLeft = (WP_WPServer_UserLeftRoom)obj;
        }

        private void OnMsgRoomMaster(object obj)
        {
            WPServer_RoomMaster roomMaster= (WPServer_RoomMaster)obj;
        }

        private void OnMsgYouLeftRoom(object obj)
        {
            WPServer_YouLeftRoom youLeft = (WPServer_YouLeftRoom)obj;
            // Leaving resets the reconnect flag and empties the table roster. curr_station,
            // curr_table and curr_chair keep their last values.
            HallLogic.IsCutUserReturn = false;
            HallLogic.table_users.Clear();
        }

        private void OnMsgHallUserReady( object obj)
        {
            WPServer_HALL_UserReady userReady=(WPServer_HALL_UserReady)obj;
        }
        private void OnMsgHallGameBegin(object obj)
        {
            WPServer_HALL_GameBegin gameBegin= (WPServer_HALL_GameBegin)obj;
        }
        private void OnMsgHallGameEnd(object obj)
        {
            WPServer_HALL_GameEnd gameEnd= (WPServer_HALL_GameEnd)obj;
        }

        private void OnMsgUserCut(object obj)
        {
            WPServer_UserCut  userCut= (WPServer_UserCut)obj;
        }
        private void OnMsgServerCut(object obj)
        {
            WP_Bank_Server_Cut serverCut= (WP_Bank_Server_Cut)obj;
        }

        private void OnMsgComeInRoomFail( object obj)
        {
            WPServer_ComeInRoomFail roomFail= (WPServer_ComeInRoomFail)obj;
            // Only logs; the failure payload's fields are not read and no HallLogic state is
            // reset.
            Debug.Log("come in room failed");
        }
        private void OnMsgRespTableUser(object obj)
        {
            WP_MSG_ID_TableUser_EX user = (WP_MSG_ID_TableUser_EX)obj;
            // The roster is replaced, not merged, on every table-user message.
            HallLogic.table_users.Clear();
            HallLogic.table_users.AddRange(user.Items);
            // With exactly three users the table is treated as four seats, and the lowest free
            // station becomes curr_station. For example, users at stations 1, 2 and 4 clear
            // pos[0], pos[1] and pos[3], so curr_station becomes 2. A station outside 1 to 4
            // throws IndexOutOfRangeException.
            if (3 == user.wUserNum) //桌上玩家数量
            {
                bool[] pos = { true, true, true, true };
                foreach (ST_Simple_TableUser_EX item in user.Items)
                {
                    pos[item.byRoomStation - 1] = false;
                }
                for (int i = 0; i < 4; ++i)
                {
                    if (pos[i])
                    {
                        HallLogic.curr_station = (byte)i;
                        break;
                    }
                }
            }
        }

        public bool SendRoomLeft(byte byRequest)
        {
            // byRequest goes to the constructor and is then assigned again to the same field with
            // the same value.
            WPServer_RoomLeft data=new WPServer_RoomLeft(byRequest);
            data.byRequest=byRequest; //1-快速开始
            return packer.SendMsg(data);
        }
        public bool SendComeinRoom(ushort room, byte station)
        {
            // curr_station is set before sending and is not rolled back if SendMsg returns false;
            // station is one-based, so 1 stores 0.
            HallLogic.curr_station = (byte)(station - 1);
            WP_WPServer_ComeInRoom comeRoom = new WP_WPServer_ComeInRoom();
            comeRoom.roomID = room;
            comeRoom.roomStation = station;
            return packer.SendMsg(comeRoom);
        }
        /// <summary>
        /// Returns SendMsg's result directly; unlike SendComeinRoom, this changes no HallLogic
        /// state.
        /// </summary>
        public bool SendIAmReady(byte byRequest)
        {
            WPServer_Room_IamReady  ready= new WPServer_Room_IamReady();
            ready.byRequest=byRequest;
            return packer.SendMsg(ready);
        }
        public bool SendReqCutGameServ(byte byRequest)
        {
            WP_WPServe_User_CutGameServer data=new WP_WPServe_User_CutGameServer();
            data.byRequest=byRequest;
            return packer.SendMsg(data);
        }
        public bool SendFindSeatReq(byte byRequest)
        {
            WP_WPServerFindSeat findpos=new WP_WPServerFindSeat(byRequest);
            return packer.SendMsg(findpos);
        }
}
}
