/*
 * Defines the bodies of the mobile and device binding messages. The mobile request is filled by
 * its constructor and written by packMsgBody. The mobile reply is filled by unpackMsgBody and read
 * through its string and flag properties. Text travels in fixed-size byte buffers that the Utils
 * UTF-8 helpers convert to and from strings. The four device-binding classes only declare fields,
 * two of them with a ResultInfo getter, and define no pack or unpack step.
 */
using System;
using System.Collections.Generic;
using Eldeto.Common;

namespace Eldeto.Common
{
    // 手机绑定请求 WP_MSG_ID_BIND_MOBILE_REQ
    public class WPServer_Bind_Mobile_Req : BasePacker
    {
        /// <summary>
        /// 1 byte for byOP, 4 for dwUserId and three 16-byte buffers give 1 + 4 + 48 = 53.
        /// </summary>
        public const int _SIZE = 53;
        public byte byOP;
        public uint dwUserId;
        // 操作类型
        public EM_BIND_TYPE OperationType
        {
            get
            {
                // Any byte converts, even one with no named EM_BIND_TYPE member; in that case the
                // raw number is kept.
                return (EM_BIND_TYPE)byOP;
            }
        }
        // 手机号，最长11位
        public byte[] strMobile = new byte[16];
        // 原手机号
        public byte[] strOldMobile = new byte[16];
        // 验证码，长度14
        public byte[] strVerifyCode = new byte[16];

        public string MobileNumber
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strMobile);
            }
            set
            {
                // CopyTo writes from index 0 and leaves later bytes as they were. On a new object
                // those bytes are zeros.
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(strMobile, 0);
            }
        }

        public string OldMobileNumber
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strOldMobile);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(strOldMobile, 0);
            }
        }

        public string VerifyCode
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strVerifyCode);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(strVerifyCode, 0);
            }
        }

        /// <summary>
        /// Sets all five wire fields, so the object is ready to pack once it is built. Each string
        /// goes through its property setter into its 16-byte buffer.
        /// </summary>
        public WPServer_Bind_Mobile_Req(byte op, uint userId, string strMobile, string strMobileOld, string strVerifyCode)
        {
            byOP = op;
            dwUserId = userId;
            MobileNumber = strMobile;
            OldMobileNumber = strMobileOld;
            this.VerifyCode = strVerifyCode;
        }

        protected override void packMsgBody()
        {
            // The write order is the wire order: op, user id, new mobile, old mobile, code. The
            // reply carries the old mobile before the new one, so don't copy one layout into the
            // other.
            packField(byOP);
            packField(dwUserId);
            packField(strMobile);
            packField(strOldMobile);
            packField(strVerifyCode);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, op={2}({3}), mobile=old-{4} / new-{5}, verifyCode={6}",
                base.ToString(), dwUserId, byOP, OperationType, OldMobileNumber, MobileNumber, VerifyCode);
        }
    }

    // 手机绑定回应 WP_MSG_ID_BIND_MOBILE_RESP
    public class WPServer_Bind_Mobile_Resp : BasePacker
    {
        /// <summary>
        /// 1 + 4 + 1 + 1 bytes of flags and id, two 16-byte mobile buffers and 128 bytes of text
        /// give 167.
        /// </summary>
        public const int _SIZE = 167;
        // TRUE 成功 FALSE 失败
        public byte bSuccess;
        // 玩家ID
        public uint dwUserId;

        // 操作类型
        public byte byOP;
        public EM_BIND_TYPE OperationType
        {
            get
            {
                return (EM_BIND_TYPE)byOP;
            }
        }

        // 是否已经是绑定状态
        public byte bIsBinded;

        // 原手机号
        public byte[] strOldMobile = new byte[16];
        // 手机号，最长11位
        public byte[] strMobile = new byte[16];

        // 结果信息
        public byte[] szResultInfo = new byte[128];

        public string MobileNumber
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strMobile);
            }
        }

        public string OldMobileNumber
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(strOldMobile);
            }
        }

        public string ResultInfo
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(szResultInfo);
            }
        }

        // 成功
        public bool Success
        {
            get
            {
                // Any nonzero byte counts as success, so 1 and 255 both give true.
                if (bSuccess != 0)
                    return true;
                return false;
            }
        }

        // 已绑定
        public bool Binded
        {
            get
            {
                if (bIsBinded != 0)
                    return true;
                return false;
            }
        }

        protected override void unpackMsgBody()
        {
            // Reads must follow the sender's byte order exactly. If one read is shifted, every
            // later field is misread.
            unpackField(ref bSuccess);
            unpackField(ref dwUserId);
            unpackField(ref byOP);
            unpackField(ref bIsBinded);
            unpackField(strOldMobile);
            unpackField(strMobile);
            unpackField(szResultInfo);
        }

        public override string ToString()
        {
            return string.Format("{0}: ok={1}({2}), userId={3}, op={4}({5}), binded={6}({7}), mobile=old-{8} / new-{9}, info={10}",
                base.ToString(), bSuccess, Success, dwUserId, byOP, OperationType, bIsBinded, Binded, OldMobileNumber, MobileNumber, ResultInfo);
        }
    }

    // 设备绑定请求 WP_MSG_ID_BIND_MAC_REQ
    public class WPServer_Bind_Mac_Req : BasePacker
    {
        /// <summary>
        /// The declared fields add up to 4 + 1 + 49 + 33 = 87.
        /// </summary>
        public const int _SIZE = 87;
        public uint dwUserId;
        public byte bIsBind;
        public byte[] szMachineNumber = new byte[49];
        public byte[] szPwd = new byte[33];
    }

    // 设备绑定回应 WP_MSG_ID_BIND_MAC_RESP
    public class WPServer_Bind_Mac_Resp : BasePacker
    {
        public enum RES : int
        {
            /// <summary>
            /// Here 0 means failure and 1 means success. The _RES enums of the connect and login
            /// replies use the opposite, so their Success checks can't be reused.
            /// </summary>
            MS_BINDMAC_FAIL = 0,    ///<设备绑定失败	0	
            MS_BINDMAC_SUCCESS = 1,	///<设备绑定成功	1	
            MS_BINDMAC_FAIL_FULL = 2  ///<设备已绑定数满	2
        }

        public byte byRetVal;
        public uint dwUserId;
        public byte[] szResultInfo;

        public string ResultInfo
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(szResultInfo);
            }
        }
       
    }

    // 玩家请求绑定验证码 WP_MSG_ID_BIND_MAC_GETCODE
    public class WPServer_Bind_Mac_GetCode : BasePacker
    {
        public byte byRequest;
    }

    // 返回绑定验证码 WP_MSG_ID_BIND_MAX_GETCODE_RES
    public class WPServer_Bind_Mac_GetCode_Res : BasePacker
    {
        public byte[] strBindCode = new byte[16];
        public byte bSuccess;
        public byte[] szResultInfo = new byte[128];
        public uint userId;

        public string ResultInfo
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(szResultInfo);
            }
        }
    }
}
