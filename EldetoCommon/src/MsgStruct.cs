using System;

// 通用的结构体数据头

namespace Eldeto.Common
{
    // 测试用的结构体
    [Serializable]
    public class MyStruct : BasePacker
    {
        #region Constructure
        /// <summary>
        /// vf2 is copied into a fresh 10-byte buffer. If vf2 is longer than 10, CopyTo throws.
        /// </summary>
        public MyStruct(int vf1, byte[] vf2)
        {
            this.f1 = vf1;
            this.f2 = new byte[10];
            vf2.CopyTo(this.f2, 0);
        }
        #endregion
        #region Serialize
        public override byte[] ToBytes()
        {
            byte[] res = new byte[MyStruct._SIZE];
            // f1 is written big-endian here, unlike the BitConverter path. 0x01020304 becomes 01
            // 02 03 04.
            res[0] = (byte)(((f1) >> 24) & 0xff);
            res[1] = (byte)(((f1) >> 16) & 0xff);
            res[2] = (byte)(((f1) >> 8) & 0xff);
            res[3] = (byte)(((f1)) & 0xff);
            for (int i = 0; i < 10; i++)
            {
                res[4 + i] = f2[i];
            }
            return res;
        }
        #endregion
        #region Deserialize
        public MyStruct(byte[] data)
        {
            // This reads big-endian and needs at least 14 bytes in data.
            this.f1 = (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
            this.f2 = new byte[10];
            for (int i = 0; i < 10; i++)
            {
                this.f2[i] = data[4 + i];
            }
        }
        public static object ToObject(byte[] data)
        {
            int iF1 = (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
            byte[] f2 = new byte[10];
            for (int i = 0; i < 10; i++)
            {
                f2[i] = data[4 + i];
            }
            // This goes through the (int, byte[]) constructor, so f2 is copied again.
            return Activator.CreateInstance(typeof(MyStruct), new object[] { iF1, f2 });
        }
        #endregion

        // 元数据
        public const int _SIZE = 14;
        public int f1;
        public byte[] f2;// max len = 10
    }


    [Serializable]
    public class WRServer_Register_TGIDFast : BasePacker
    {
        // 元数据
        public const int _SIZE = 112;
        /// <summary>
        /// The four buffers add up to _SIZE: 50 + 33 + 20 + 9 = 112.
        /// </summary>
        private byte[] strTGID = new byte[50];
        private byte[] strPassword = new byte[33];
        private byte[] strIDNumber = new byte[20];
        private byte[] strRealName = new byte[9];
        //
        public WRServer_Register_TGIDFast(string psw, string tgId)
        {
            TGID = tgId;
            Password = psw;
        }
        public WRServer_Register_TGIDFast(byte[] data)
            : this("psw?", "tgid?")
        {
        }
        public WRServer_Register_TGIDFast() { }
        public override byte[] ToBytes()
        {
            byte[] res = new byte[_SIZE];
            //lvl1
            Utils.ArrayCopy(strTGID, res, 50);
            Utils.ArrayCopy(strPassword, 0, res, 50, 33);
            Utils.ArrayCopy(strIDNumber, 0, res, 50 + 33, 20);
            Utils.ArrayCopy(strRealName, 0, res, 50 + 33 + 20, 9);
            return res;
        }
        private string Password
        {
            get { return Utils.Utf8BytesToUtf8String(strPassword); }
            // If the encoded value is longer than 33 bytes, CopyTo throws. A shorter value leaves
            // the later bytes as they were.
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strPassword, 0); }
        }
        private string TGID
        {
            get { return Utils.Utf8BytesToUtf8String(strTGID); }
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strTGID, 0); }
        }
        
        protected override void packMsgBody()
        {
            // Each call writes the full fixed-length buffer, so the body is always 112 bytes.
            packField(strTGID);
            packField(strPassword);
            packField(strIDNumber);
            packField(strRealName);
        }

        public override string ToString()
        {
            // The password is masked so it never reaches the logs.
            return string.Format("{0}: psw=***, tgid={1}", base.ToString(), this.TGID);
        }
    }

    [Serializable]
    public class WRServer_Register_TGIDFast_Res : BasePacker
    {
        // 元数据
        public const int _SIZE = 203;
        public enum _RES
        {
            eSuccess = 0,//注册成功
            eFail,//注册失败
            eFailMaxIP,//该ip注册超出最大数
            EM_STR_NUM = 128,
        }

        public int iRes;
        private byte[] strFailInfo = new byte[128];
        private byte bSex;
        public uint dwUserID;
        private byte[] strLoginName = new byte[33];
        private byte[] strNickName = new byte[33];

        public string LoginName
        {
            get { return Utils.Utf8BytesToUtf8String(strLoginName); }
        }
        public string NickName
        {
            get { return Utils.Utf8BytesToUtf8String(strNickName); }
        }
        public string FailInfo
        {
            get { return Utils.Utf8BytesToUtf8String(strFailInfo); }
        }
        public bool Success
        {
            get { return iRes == 0 ? true : false; }
        }
        public bool Sex
        {
            get { return bSex == 0 ? false : true; }
        }

        public override string ToString()
        {
            return string.Format("WRServer_Register_TGIDFast_Res: {0}({1}), {2}, {3}, {4}, {5}, {6}",
                iRes, Success, FailInfo, Sex ? "Male" : "Female", dwUserID, LoginName, NickName);
        }

        #region Deserialize
        public WRServer_Register_TGIDFast_Res() { }
        public WRServer_Register_TGIDFast_Res(byte[] data)
        {
            // Offsets are 0, 4, 132, 133, 137 and 170, in the same order as unpackMsgBody.
            int offset = 0;
            iRes = unpackInt(data, ref offset);
            unpackByteAry(data, strFailInfo, 128, ref offset);
            bSex = data[offset++];
            dwUserID = (uint)unpackInt(data, ref offset);
            unpackByteAry(data, strLoginName, 33, ref offset);
            unpackByteAry(data, strNickName, 33, ref offset);
        }
        protected override void unpackMsgBody()
        {
            // Field order is the wire order. Moving one field shifts every field after it.
            unpackField(ref iRes);
            // The buffer is filled in place. On a short body its trailing bytes keep their
            // previous contents.
            unpackField(strFailInfo);
            unpackField(ref bSex);
            unpackField(ref dwUserID);
            unpackField(strLoginName);
            unpackField(strNickName);
        }
        #endregion
    }

    [Serializable]
    public class WCServer_Client_Request_Proxy : BasePacker
    {
        // 元数据
        public const int _SIZE = 4;
        public uint iGameId;

        public WCServer_Client_Request_Proxy(uint gameId)
        {
            iGameId = gameId;
        }

        protected override void packMsgBody()
        {
            packField(iGameId);
        }

        public override string ToString()
        {
            return string.Format("{0}: gameId = {1}", base.ToString(), this.iGameId);
        }
    }

    [Serializable]
    public class WCServer_Client_Request_Proxy_Ret : BasePacker
    {
        // 元数据
        public const int _SIZE = 10;
        enum _RES
        {
            eSuccess = 0,//成功
            eFail_ServerID = -1,//Serverid号错误
        };

        public int iRes;
        public uint localIP;
        public ushort localPort;

        public bool Success
        {
            get { return iRes == 0; }
        }

        protected override void unpackMsgBody()
        {
            unpackField(ref iRes);
            unpackField(ref localIP);
            unpackField(ref localPort);
        }
        public override string ToString()
        {
            return string.Format("{0}: success={1}, {2}:{3}", base.ToString(),
                Success, Utils.IpString(localIP), localPort);
        }
    }


    /// <summary>
    /// 	//发射连接PS服务器 MSG_WPServer_Connect_MS
    /// </summary>
    [Serializable]
    public class WPServer_CONNECT_MS : BasePacker
    {
        public const int _SIZE = 4;
        public uint iRequest;// 4,暂取1为成功；对方PS上是这么写的
        public WPServer_CONNECT_MS(uint iRequest)
        {
            this.iRequest = iRequest;
        }

        /// <summary>
        /// ToBytes builds the body itself with packInt. packMsgBody is the MsgStreamPacker path for
        /// the same field.
        /// </summary>
        public override byte[] ToBytes()
        {
            byte[] res = new byte[_SIZE];
            int offset = 0;
            packInt(res, (int)iRequest, ref offset);
            return res;
        }

        protected override void packMsgBody()
        {
            packField(iRequest);
        }
        public override string ToString()
        {
            return string.Format("{0}: {1}", base.ToString(), iRequest);
        }
    }

    /// <summary>
    /// WPServer_ProxyReg_Ret MSG_WPSERVER_PROXYREG_RET = 22 系统发射连接PS服务器ACK
    /// </summary>
    [Serializable]
    public class WPServer_ProxyReg_Ret : BasePacker
    {
        // 元数据
        public const int _SIZE = 4;
        public enum _RES
        {
            //* 成功
            eSuccess = 0,
            //* 失败
            eFail = -1,
        };
        public int iRes;
        /// <summary>
        /// A value other than 0 or -1 still casts, and formatting prints it as a number.
        /// </summary>
        public _RES Result { get { return (_RES)iRes; } }
        public bool Success { get { return iRes == 0; } }

        protected override void unpackMsgBody()
        {
            unpackField(ref iRes);
        }
        public override string ToString()
        {
            return string.Format("{0}: {1}({2})", base.ToString(), iRes, Result);
        }
    }
    /// <summary>
    /// WPServer_CheckHallVer 检查大厅版本 MSG_WPSERVER_CHECKHALLVER
    /// </summary>
    [Serializable]
    public class WPServer_CheckHallVer : BasePacker
    {
        /// <summary>
        /// Two uints of 4 bytes each.
        /// </summary>
        public const int _SIZE = 8;
        public uint dwSoftID;
        public uint dwHallVer;

        public WPServer_CheckHallVer(uint dwSoftID, uint dwHallVer)
        {
            this.dwSoftID = dwSoftID;
            this.dwHallVer = dwHallVer;
        }

        public override byte[] ToBytes()
        {
            byte[] res = new byte[_SIZE];
            int offset = 0;
            packInt(res, (int)dwSoftID, ref offset);
            packInt(res, (int)dwHallVer, ref offset);
            return res;
        }
        protected override void packMsgBody()
        {
            packField(dwSoftID);
            packField(dwHallVer);
        }
        public override string ToString()
        {
            return string.Format("{0}: softId={1}, hallVer={2}",
                base.ToString(), dwSoftID, dwHallVer);
        }
    }

    /// <summary>
    /// WPServer_CheckHallVer_Ret 检查大厅版本ACK MSG_WPSERVER_CHECKHALLVER_RET
    /// </summary>
    [Serializable]
    public class WPServer_CheckHallVer_Ret : BasePacker
    {
        // 元数据
        public const int _SIZE = 4;
        public enum _RES
        {
            //* 成功 可以进入
            eSuccess = 0,
            //* 失败
            eFail = -1,
        }

        public int iRes;
        public bool Success { get { return iRes == 0; } }

        protected override void unpackMsgBody()
        {
            unpackField(ref iRes);
        }
        public override string ToString()
        {
            return string.Format("{0}: {1}({2})", base.ToString(), iRes,
                Success ? "v" : "x");
        }
    }

    [Serializable]
    public class WPServer_Heart_Rate : BasePacker
    {
        /// <summary>
        /// A single byte.
        /// </summary>
        public const int _SIZE = 1;
        public byte byRequest;
        public WPServer_Heart_Rate(){}
        public WPServer_Heart_Rate(byte request)
        {
            byRequest = request;
        }
        protected override void packMsgBody()
        {
            packField(byRequest);
        }
        protected override void unpackMsgBody()
        {
            unpackField(ref byRequest);
        }
        
    }

    [Serializable]
    public class WP_WPServer_ServerTime : BasePacker
    {
        public const int _SIZE = 4;
        public int request;
        public WP_WPServer_ServerTime() { }
        public WP_WPServer_ServerTime(int req)
        {
            request = req;
        }
        protected override void packMsgBody()
        {
            packField(request);
        }
    }
}
