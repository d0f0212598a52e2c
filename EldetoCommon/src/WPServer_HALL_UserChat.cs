/*
 * Carries a hall chat line with a sender ID and an RGB colour, packing and unpacking the same
 * 263-byte layout of 4 + 1 + 1 + 1 + 256 bytes. The text lives in a fixed byte buffer, and
 * ChatString converts it to and from a string through the Utf8 helpers of Utils, so the
 * constructor sets the text through that property.
 */
using System;

namespace Eldeto.Common
{
	public class WPServer_HALL_UserChat : BasePacker
	{
		public const int _SIZE = 263;

		public uint _srcUser;

		public byte r;

		public byte g;

		public byte b;

		/// <summary>
		/// Its length fixes the wire size of the text and the limit that ChatString passes when
		/// encoding.
		/// </summary>
		public byte[] strData = new byte[256];

		public string ChatString
		{
			get
			{
				return Utils.Utf8BytesToUtf8String(this.strData);
			}
			set
			{
				// The limit passed is Length - 1, which is 255, one short of the buffer.
				Utils.Utf8StringToUtf8Bytes(value, this.strData.Length - 1).CopyTo(this.strData, 0);
			}
		}

		public WPServer_HALL_UserChat(uint uid, string chatString, byte r = 0, byte g = 0, byte b = 0)
		{
			this._srcUser = uid;
			this.r = r;
			this.g = g;
			this.b = b;
			this.ChatString = chatString;
		}

		public WPServer_HALL_UserChat()
		{
		}

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this._srcUser);
			base.unpackField(ref this.r);
			base.unpackField(ref this.g);
			base.unpackField(ref this.b);
			base.unpackField(this.strData);
		}

		protected override void packMsgBody()
		{
			base.packField(this._srcUser);
			base.packField(this.r);
			base.packField(this.g);
			base.packField(this.b);
			base.packField(this.strData);
		}

		public override string ToString()
		{
			return string.Format("{0}: uid={1}, rgb=[{2},{3},{4}], info=\"{5}\"", new object[]
			{
				base.ToString(),
				this._srcUser,
				this.r,
				this.g,
				this.b,
				this.ChatString
			});
		}
	}
}
