// 获取短信验证码
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 获取短信验证码请求
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_GetCheckCode : BasePacker
  {
    /// <summary>
    /// 18 bytes = the 2-byte wSort followed by the 16-byte mobile buffer, in the order packMsgBody
    /// writes them.
    /// </summary>
    public const int _SIZE = 18;  // = sizeof(short) + sizeof(char) * 16

    /// <summary>
    /// 请求短息验证码
    /// <param name="mobile">手机号码</param>
    /// </summary>
    public WPServer_GetCheckCode(string mobile)
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_FUNCTION, GAMELOGON_COMMAND.SUB_WPSERVER_GET_CHECKCODE)
    {
      // The constructor fixes wSort to 424 with no parameter to change it; only assigning the
      // public field afterward alters it.
      wSort = 424;
      Mobile = mobile;
    }

    public ushort wSort;        // 设备类型

    private byte[] strMobile = new byte[16];				//[字符型, UTF-8编码字串]手机号码
    /// <summary>
    /// Write-only. The setter copies the encoded bytes to the start of strMobile, so the number
    /// must encode to at most 16 bytes.
    /// </summary>
    public string Mobile
    {
      set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strMobile, 0); }
    }

    protected override void packMsgBody()
    {
      packField(wSort);
      packField(strMobile);
    }
  }

  /// <summary>
  /// 获取短信验证码应答
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_GetCheckCode_Res : BasePacker
  {
    /// <summary>
    /// 516 bytes = 4-byte iRes + 512-byte failure text. CC_STR_NUM also sets the buffer length.
    /// </summary>
    public const int _SIZE = 516;  // = sizeof(int)+sizeof(char)*512
    private byte[] strFailInfo = new byte[(int)_RES.CC_STR_NUM];			//失败的信息提示

    public enum _RES
    {
      eSuccess = 0,
      eFail = -1,
      CC_STR_NUM = 512,	//  [512, 失败信息]
    }

    public int iRes;								///返回结果，0成功，否则为失败，每个失败对应一个失败原因

    protected override void unpackMsgBody()
    {
      unpackField(ref iRes);
      unpackField(strFailInfo);
    }

    /// <summary>
    /// Only 0 is success; per the field comment, each nonzero code is a distinct failure reason.
    /// </summary>
    public bool Success
    {
      get { return iRes == 0; }
    }
    public string FailInfo
    {
      get { return Utils.Utf8BytesToUtf8String(strFailInfo); }
    }

    public WPServer_GetCheckCode_Res()
    {
    }

    /// <summary>
    /// Builds a reply locally. On success it stores 0 and a fixed success text and ignores
    /// failInfo; otherwise it stores -1 and failInfo, which must fit in 512 bytes.
    /// </summary>
    public WPServer_GetCheckCode_Res(string failInfo, bool success = false)
    {
      iRes = (success ? 0 : -1);
      Utils.Utf8StringToUtf8Bytes(success ? "获取验证码成功" : failInfo).CopyTo(strFailInfo, 0);
    }
  }
}
