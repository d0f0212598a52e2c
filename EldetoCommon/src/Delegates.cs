/*
 * Callback signatures for socket events and message dispatch. Socket callbacks carry a success
 * flag and a SocketResult. Message handlers return bool to their caller. MsgHandlerUnknown gets
 * raw bytes, with offset 0 and null ids unless these are given.
 */
using System.Collections;
using static Eldeto.Pub;

namespace Eldeto.Common
{
    public delegate void CbOnConnect(bool success, SocketResult err, string dns = "", string ipPort = "");
    public delegate void CbOnDisconnect(bool success, SocketResult err);
    public delegate void CbOnError(SocketResult err, string info);
    public delegate void CbOnSendOk(bool success, SocketResult err, int len);
    public delegate void CbOnReceive(bool success, SocketResult err, int length, byte[] data);

    public delegate bool MsgHandler(byte idMain, byte idSub, object obj);
    public delegate bool MsgHandlerUnknown(byte[] data, int length, int offset = 0, CMsgIds cids = null);
    public delegate bool AckMsgHandler(bool success, TMsgIds ids, ArrayList ary);
    public delegate bool UiMsgHandler(MsgItem item);
}
