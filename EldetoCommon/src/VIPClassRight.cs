/*
 * Reads one VIP level right: an int ID followed by a 128-byte UTF-8 icon address. GetSize reports
 * the constant 132 bytes, so a list of them can be walked.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// VIP等级权益配置: 权益ID, 图标地址
    /// </summary>
    [Serializable]
    public class VIPClassRight : BasePacker, ISelfSize
    {
        // 布局: int ID, 然后定长UTF-8图标地址[128]
        public const int _SIZE = 4 + 128; // 132

        public int classRightID;
        /// <summary>
        /// The 128 bytes must match the size counted in _SIZE.
        /// </summary>
        private byte[] strUrlPic = new byte[128];

        /// <summary>
        /// Decoded up to the first zero byte on each access, or across all 128 bytes if there is
        /// none.
        /// </summary>
        public string UrlPic { get { return Utils.Utf8BytesToUtf8String(strUrlPic); } }

        protected override void unpackMsgBody()
        {
            unpackField(out classRightID);
            unpackField(strUrlPic);
        }

        public int GetSize() { return _SIZE; }

        public override string ToString()
        {
            return string.Format("{0}: id={1}, {2}", base.ToString(), classRightID, UrlPic);
        }
    }
}
