using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Eldeto.Common
{
    public class WPServer_HallLogin : BasePacker
    {
        /// <summary>
        /// 118 = three 4-byte ids + name 49 + password 33 + logo 1 + serial 16 + version 1 + sort 2
        /// + dwRight 4.
        /// </summary>
        public const int _SIZE = 118;
        public uint _userID;			//@var DWORD userid from webserver		
        public string Name
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(name);
            }
            set
            {
                // CopyTo throws if the encoded name exceeds 49 bytes, and overwrites only the
                // leading bytes, so earlier content past it stays.
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(name, 0);
            }
        }
        public string Password
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(psw);
            }
            set
            {
                // Stores the encoded form, so the getter returns that form, not the text given
                // here.
                Utils.Utf8StringToUtf8Bytes(CSecurity.GameLoginPwdEncode(value)).CopyTo(psw, 0);
            }
        }
        public string PasswordMd5
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(psw);
            }
            set
            {
                // Same buffer as Password, but the value is stored without encoding.
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(psw, 0);
            }
        }
        /// @var DWORD which server this client login
        public uint serverID;

        /// @var DWORD user id
        public uint userID;

        /// @var char[49] username
        public byte[] name = new byte[49];

        /// @var char[33] password
        public byte[] psw = new byte[33];

        /// @var BYTE face id from WebServer, header icon
        public byte userLogo;

        /// @var char[16] serialNumber for user apply anti-addicted 
        public byte[] bySerialNumberJY = new byte[16];

        public byte[] SerialNumberJY
        {
            set
            {
                // Throws if the value is longer than 16 bytes.
                value.CopyTo(bySerialNumberJY, 0);
            }
        }

        /// @var BYTE client version from Rule.h
        public byte byClientVer;

        /// @var WORD client sort:s1-pc;s2-iphone;s3-ipad;s4-android 
        public ushort wSort;    //

        /// @var  客户端实例化控制器指针
        public uint dwRight;

        //@var Pack package
        protected override void packMsgBody()
        {
            // _userID and userID are separate fields and both are sent; this order is the wire
            // layout.
            packField(_userID);
            packField(serverID);
            packField(userID);
            packField(name);
            packField(psw);
            packField(userLogo);
            packField(bySerialNumberJY);
            packField(byClientVer);
            packField(wSort);
            packField(dwRight);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}",
                base.ToString(), _userID, serverID, userID, Name, PasswordMd5, userLogo, Utils.BytesToString(bySerialNumberJY), byClientVer, wSort, dwRight);
        }
    }
}
