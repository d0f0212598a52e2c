using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
 /// <summary>
 /// require left room
 /// </summary>
 [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
 public class WPServer_Special_LeftRoom : BasePacker
 {
   /// <summary>
   /// The body is one request byte.
   /// </summary>
   public const int _SIZE = 1;  // = sizeof(char);

   public byte byRequest;    /// 请求

   protected override void packMsgBody()
   {
     // 0级包头已经打入，无需再操作

     // 数据段
     packField(byRequest);
   }
 } 
}
