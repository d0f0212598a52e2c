// 获取新密码
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 获取新密码请求
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_GetNewPassword : BasePacker
  {
    /// <summary>
    /// 36 bytes = two 2-byte words (4) + the 16-byte mobile buffer + the 16-byte check-code buffer.
    /// </summary>
    public const int _SIZE = 36;  // = sizeof(short)*2 + sizeof(char)*16*2

    public ushort wSort;        // 设备类型
    public ushort wTGID;				///渠道ID

    private byte[] strMobile = new byte[16];				///手机号码
    /// <summary>
    /// Write-only, as is CheckCode below. Each copies its encoded text to the start of a 16-byte
    /// buffer, so the text must fit in 16 bytes.
    /// </summary>
    public string Mobile
    {
      set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strMobile, 0); }
    }
    private byte[] strCheckCode = new byte[16];				///验证码
    public string CheckCode
    {
      set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strCheckCode, 0); }
    }

    /// <summary>
    /// Writes wSort, wTGID, mobile and check code in that order, matching the 36-byte layout.
    /// </summary>
    protected override void packMsgBody()
    {
      packField(wSort);
      packField(wTGID);
      packField(strMobile);
      packField(strCheckCode);
    }

    /// <summary>
    /// 获取新密码
    /// </summary>
    /// <param name="mobile">手机号码</param>
    /// <param name="checkCode">验证码</param>
    /// <param name="tgID">渠道</param>
    public WPServer_GetNewPassword(string mobile, string checkCode, ushort tgID = 424)
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_FUNCTION, GAMELOGON_COMMAND.SUB_WPSERVER_GET_NEWPASSWORD)
    {
      // wSort is fixed to 424. The channel ID defaults to the same 424 but can be overridden
      // through tgID.
      wSort = 424;
      wTGID = tgID;
      Mobile = mobile;
      CheckCode = checkCode;
    }
  }

  /// <summary>
  /// 获取新密码应答
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_GetNewPassword_Res : BasePacker
  {
    /// <summary>
    /// 516 bytes = 4-byte iRes + 512-byte info buffer.
    /// </summary>
    public const int _SIZE = 516;  // = sizeof(int) + sizeof(char)*(512)

    /// <summary>
    /// One buffer serves both outcomes: the new password on success and the failure text otherwise.
    /// </summary>
    private byte[] strInfo = new byte[(int)_RES.CC_STR_NUM];					///新密码返回信息或失败时的信息提示

    enum _RES
    {
      eFail = -1,
      eSuccess = 0,
      CC_STR_NUM = 512,	//  [512, 失败信息]
    }

    public int iRes;										///返回结果

    protected override void unpackMsgBody()
    {
      unpackField(ref iRes);
      unpackField(strInfo);
    }

    private string Info
    {
      get { return Utils.Utf8BytesToUtf8String(strInfo); }
    }
    public bool Success
    {
      get { return iRes == 0; }
    }
    /// <summary>
    /// FailInfo and Password both decode strInfo but are gated on Success, so each returns an empty
    /// string for the other outcome.
    /// </summary>
    public string FailInfo
    {
      get { return Success ? "" : Info; }
    }
    public string Password
    {
      get { return Success ? Info : ""; }
    }

    public WPServer_GetNewPassword_Res()
    {
    }
    /// <summary>
    /// With success set, iRes becomes 0 and strInfo gets a fixed success text, so Password then
    /// returns that text rather than a real password.
    /// </summary>
    public WPServer_GetNewPassword_Res(string failInfo, bool success = false)
    {
      iRes = (success ? 0 : -1);
      Utils.Utf8StringToUtf8Bytes(success ? "获取新密码成功" : failInfo).CopyTo(strInfo, 0);
    }
  }
}
