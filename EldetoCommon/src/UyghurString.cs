using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Eldeto.Common
{
	/// <summary>
	/// Rewrites Uyghur base letters as their positional presentation forms and emits each line in
	/// reverse character order.
	/// </summary>
	public class UyghurString
	{
		#region 封装
		
		/// <summary>
		/// How a letter affects the one after it. After WDBEG or INBEG, the next letter starts a
		/// new head; after NOBEG, it continues as body. INBEG at a word start is shown alone.
		/// </summary>
		private enum BEGTYPE
		{
			WDBEG = 0,
			INBEG = 1,
			NOBEG = 2
		}
		
		/// <summary>
		/// Positional form picked for the current letter. ALONE is also used for an INBEG letter at
		/// a word start.
		/// </summary>
		private enum STATE
		{
			HEAD = 0,
			BODY = 1,
			TAIL = 2,
			ALONE = 3,
		}
		
		/// <summary>
		/// One table row: the base code point plus its isolated, initial, medial and final forms.
		/// </summary>
		private struct UyghurLetterEncoding
		{
			public UInt16 asKey;
			public UInt16 asAlone;
			public UInt16 asHead;
			public UInt16 asBody;
			public UInt16 asTail;

			/// <summary>
			/// 添加元素时使用
			/// </summary>
			public BEGTYPE beginType;

			public UyghurLetterEncoding(
				UInt16 encodeAsKey,
				UInt16 encodeAsAlone,
				UInt16 encodeAsHead,
				UInt16 encodeAsBody,
				UInt16 encodeAsTail,
				BEGTYPE encodeBeginType)
			{
				asKey   = encodeAsKey;
				asAlone = encodeAsAlone;
				asHead  = encodeAsHead;
				asBody  = encodeAsBody;
				asTail  = encodeAsTail;
				beginType = encodeBeginType;
			}
			
			public override string ToString()
			{
				return String.Format("{0}: {1}, {2}, {3}, {4}, {5}, {6}", 
					base.ToString(), (Char)asKey, (Char)asAlone, (Char)asHead, (Char)asBody, (Char)asTail, beginType);	
			}
		}
		
		/// <summary>
		/// Keys must be unique, because Init adds them with Dictionary.Add, which throws on a
		/// repeated key.
		/// </summary>
		private static UyghurLetterEncoding[] UyghurLetters = new[]
		{
			new UyghurLetterEncoding(0x0627, 0xFE8D, 0xFE8D, 0xFE8D, 0xFE8E, BEGTYPE.WDBEG),
			new UyghurLetterEncoding(0x06D5, 0xFEE9, 0xFEE9, 0xFEE9, 0xFEEA, BEGTYPE.WDBEG),
			new UyghurLetterEncoding(0x0628, 0xFE8F, 0xFE91, 0xFE92, 0xFE90, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x067E, 0xFB56, 0xFB58, 0xFB59, 0xFB57, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x062A, 0xFE95, 0xFE97, 0xFE98, 0xFE96, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x062C, 0xFE9D, 0xFE9F, 0xFEA0, 0xFE9E, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0686, 0xFB7A, 0xFB7C, 0xFB7D, 0xFB7B, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x062E, 0xFEA5, 0xFEA7, 0xFEA8, 0xFEA6, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x062F, 0xFEA9, 0xFEA9, 0xFEAA, 0xFEAA, BEGTYPE.INBEG),
			new UyghurLetterEncoding(0x0631, 0xFEAD, 0xFEAD, 0xFEAE, 0xFEAE, BEGTYPE.INBEG),
			new UyghurLetterEncoding(0x0632, 0xFEAF, 0xFEAF, 0xFEB0, 0xFEB0, BEGTYPE.INBEG),
			new UyghurLetterEncoding(0x0698, 0xFB8A, 0xFB8A, 0xFB8B, 0xFB8B, BEGTYPE.INBEG),
			new UyghurLetterEncoding(0x0633, 0xFEB1, 0xFEB3, 0xFEB4, 0xFEB2, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0634, 0xFEB5, 0xFEB7, 0xFEB8, 0xFEB6, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x063A, 0xFECD, 0xFECF, 0xFED0, 0xFECE, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0641, 0xFED1, 0xFED3, 0xFED4, 0xFED2, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0642, 0xFED5, 0xFED7, 0xFED8, 0xFED6, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0643, 0xFED9, 0xFEDB, 0xFEDC, 0xFEDA, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x06AF, 0xFB92, 0xFB94, 0xFB95, 0xFB93, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x06AD, 0xFBD3, 0xFBD5, 0xFBD6, 0xFBD4, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0644, 0xFEDD, 0xFEDF, 0xFEE0, 0xFEDE, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0645, 0xFEE1, 0xFEE3, 0xFEE4, 0xFEE2, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0646, 0xFEE5, 0xFEE7, 0xFEE8, 0xFEE6, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x06BE, 0xFBAA, 0xFBAA, 0xFBAD, 0xFBAD, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0648, 0xFEED, 0xFEED, 0xFEEE, 0xFEEE, BEGTYPE.INBEG),
			new UyghurLetterEncoding(0x06C7, 0xFBD7, 0xFBD7, 0xFBD8, 0xFBD8, BEGTYPE.INBEG),
			new UyghurLetterEncoding(0x06CB, 0xFBDE, 0xFBDE, 0xFBDF, 0xFBDF, BEGTYPE.INBEG),
			new UyghurLetterEncoding(0x0649, 0xFEEF, 0xFBE8, 0xFBE9, 0xFEF0, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x064A, 0xFEF1, 0xFEF3, 0xFEF4, 0xFEF2, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x0626, 0xFE8B, 0xFE8B, 0xFE8C, 0xFE8A, BEGTYPE.NOBEG),
			new UyghurLetterEncoding(0x06C6, 0xFBD9, 0xFBD9, 0xFBDA, 0xFBDA, BEGTYPE.INBEG),
			new UyghurLetterEncoding(0x06C8, 0xFBDB, 0xFBDB, 0xFBDC, 0xFBDC, BEGTYPE.INBEG),
			new UyghurLetterEncoding(0x06D0, 0xFBE4, 0xFBE6, 0xFBE7, 0xFBE5, BEGTYPE.NOBEG)
		};
		
		#endregion
		
		
		/// <summary>
		/// UyghurLetters to dict
		/// </summary>
		private static Dictionary<UInt16, UyghurLetterEncoding> mDictOfEncoding = null;
		
		/// <summary>
		/// Builds the lookup once, on the first Fix call. No lock is taken around the null check.
		/// </summary>
		private static void Init()
		{
			if (mDictOfEncoding != null) return;
			mDictOfEncoding = new Dictionary<UInt16, UyghurLetterEncoding>();
			foreach (UyghurLetterEncoding encoding in UyghurLetters)
			{
				mDictOfEncoding.Add(encoding.asKey, encoding);
			}
		}
		
		/// <summary>
		/// 特例
		/// </summary>
		private const UInt16 HAMZA = 0x0626;
		private const UInt16 CHEE  = 0x0686;
		private const UInt16 SZEE  = 0x0698;
		private const UInt16 SHEE  = 0x0634;
		private const UInt16 GHEE  = 0x063A;
		private const UInt16 NGEE  = 0x06AD;
		/// <summary>
		/// LAM followed by ALEF becomes one lam-alef ligature. 0xFEFB is used when the lam started
		/// a run; 0xFEFC when the lam was joined from the right as body.
		/// </summary>
		private const UInt16 SPECIAL_KEY  = 0x0644;          // （LAM）
		private const UInt16 SPECIAL_KEY_1 = 0x0627;          // ALEF
		private const UInt16 SPECIAL_VALUE_0   = 0xFEFB;     // لا
		private const UInt16 SPECIAL_VALUE_1   = 0xFEFC;     // ﻻ
		
		private static string RevertString(string strOld)
		{
			char[] chars = strOld.ToCharArray();
			Array.Reverse(chars);
			return new string(chars);
		}

		public static string Fix(string strOld)
		{
			Debug.Log(strOld);
			// Null, empty and one-character strings come back unchanged, so a lone letter keeps
			// its base form.
			if (strOld == null || strOld.Length <= 1) return strOld;

			Init();
			UInt16 curChar = 0x0020;
			STATE stateLast = STATE.ALONE;
			STATE stateCur = STATE.HEAD;
			STATE stateNext = STATE.ALONE;
			UyghurLetterEncoding letterEncoding;
			UInt16 lastKey = 0;
			Int32 indexInsert = 0;

			// 最后多加一个 space
			strOld = strOld.Trim() + " ";
			// Seeded with a space so index 0 exists before anything is written. The final Trim
			// drops it.
			StringBuilder sb = new System.Text.StringBuilder(" ");

			for (int i = 0; i < strOld.Length - 1; i++)
			{
				curChar = strOld[i];
				
				Debug.Log(String.Format("{0} - {1:X4}", (Char)curChar, curChar));

				// Characters outside the table, such as spaces, digits and punctuation, go to
				// PatchLastChar, which also finalises the previous letter.
				if (mDictOfEncoding.ContainsKey(curChar))
				{
					letterEncoding = mDictOfEncoding[curChar];
					Debug.Log(String.Format("state={0}, letterEncoding={1}", stateCur, letterEncoding));
					switch (stateCur)
					{
						case STATE.HEAD:
							if (letterEncoding.beginType == BEGTYPE.INBEG)
							{
								stateCur = STATE.ALONE;
								stateNext = STATE.HEAD;
							}
							else if (letterEncoding.beginType == BEGTYPE.WDBEG)
							{
								stateCur = STATE.HEAD;
								stateNext = STATE.HEAD;
							}
							else
							{
								stateCur = STATE.HEAD;
								stateNext = STATE.BODY;
							}
							break;
						
						case STATE.BODY:
							if (letterEncoding.beginType == BEGTYPE.WDBEG)
							{
								stateCur = STATE.TAIL;
								stateNext = STATE.HEAD;
							}
							else if (letterEncoding.beginType == BEGTYPE.INBEG)
							{
								stateCur = STATE.TAIL;
								stateNext = STATE.HEAD;
							}
							else
							{
								stateCur = STATE.BODY;
								stateNext = STATE.BODY;
							}
							break;
						
						case STATE.TAIL:
							stateCur = STATE.TAIL;
							stateNext = STATE.HEAD;
							break;
						
						case STATE.ALONE:
							stateCur = STATE.ALONE;
							stateNext = STATE.HEAD;
							break;
					}

					Debug.Log(String.Format("lastKey= {0:X4}, aChar = {1:X4}", lastKey, curChar));

					// 特例处理（ NOTICE: leftORright ）
					if (lastKey == SPECIAL_KEY && curChar == SPECIAL_KEY_1)
					{
						// The lam already written at indexInsert is overwritten, and the alef adds
						// no character of its own.
						curChar = stateLast == STATE.BODY ? SPECIAL_VALUE_1 : SPECIAL_VALUE_0;
						sb[indexInsert] = (Char) curChar;
					}
					else
					{
						switch (stateCur)
						{
							case STATE.HEAD:
								curChar = letterEncoding.asHead;
								break;
							
							case STATE.BODY:
								curChar = letterEncoding.asBody;
								break;
							
							case STATE.TAIL:
								curChar = letterEncoding.asTail;
								break;
							
							case STATE.ALONE:
								curChar = letterEncoding.asAlone;
								break;
						}
						// Inserting at indexInsert puts each letter before the ones already
						// written, so a line comes out reversed: "ab" becomes "ba" in presentation
						// forms.
						sb.Insert(indexInsert, (Char) curChar);
					}

					Debug.Log(String.Format("{0:X4} - {1:X4}, state={2}, stateNext={3}", strOld[i], curChar, stateCur, stateNext));
					// The base code point is kept so PatchLastChar can look up this letter's alone
					// or tail form.
					lastKey = strOld[i];
				}
				else
				{
					PatchLastChar(sb, ref indexInsert, lastKey, stateLast, strOld[i]);
					Debug.Log(String.Format("==indexInsert== {0}", indexInsert));

					// A non-letter ends the word, so the next letter starts as head.
					stateNext = STATE.HEAD;
					lastKey = 0;
				}

				// stateLast is what PatchLastChar and the lam-alef check read for the previous
				// letter.
				stateLast = stateCur;
				stateCur = stateNext;
			}

			Int32 lastIndex = strOld.Length - 1;
			curChar = sb[indexInsert];
			if (mDictOfEncoding.ContainsKey(curChar))
			{
				if (stateNext == STATE.HEAD || stateNext == STATE.ALONE)
				{
					sb[lastIndex] = (Char) mDictOfEncoding[curChar].asAlone;
				}
				else
				{
					sb[lastIndex] = (Char) mDictOfEncoding[curChar].asTail;
				}
			}
			else
			{
				// The trailing space goes through here to give the last letter of the text its
				// alone or tail form.
				PatchLastChar(sb, ref indexInsert, lastKey, stateLast, strOld[lastIndex]);
			}

			Debug.Log(sb);
			return sb.ToString().Trim();
		}

		private static Int32 _offsetTmp = 0;
		private static bool _newLine = false;
		/// <summary>
		/// Called for every non-letter. It first rewrites the previous letter at index: head
		/// becomes alone, body becomes tail. _offsetTmp and _newLine are static, so they carry over
		/// between Fix calls.
		/// </summary>
		private static void PatchLastChar(StringBuilder strBuilder, ref Int32 index, UInt16 lastKey, STATE stateLast, Char symbol)
		{
			if (lastKey != 0)
			{
				if (stateLast == STATE.HEAD)
				{
					strBuilder[index] = (Char) mDictOfEncoding[lastKey].asAlone;
				}
				else if (stateLast == STATE.BODY)
				{
					strBuilder[index] = (Char) mDictOfEncoding[lastKey].asTail;
				}
			}
			
			// 左右 符号替换
			switch (symbol)
			{
				case '(':
					symbol = ')';
					break;
				
				case ')':
					symbol = '(';
					break;
				
				case '[':
					symbol = ']';
					break;
				
				case ']':
					symbol = '[';
					break;
				
				case '{':
					symbol = '}';
					break;
				
				case '}':
					symbol = '{';
					break;
				
				case '»':
					symbol = '«';
					break;
				
				case '«':
					symbol = '»';
					break;
			}
			
			// 特别处理空格
			if(symbol == ' ')
			{
				_offsetTmp = 0;
				strBuilder.Insert(index, symbol);
			}
			else if(symbol == '\n')
			{
				// A newline replaces the builder's last character, and a new space is appended
				// with index moved onto it. Later lines are therefore built after earlier ones,
				// while each line stays reversed.
				index = strBuilder.Length-1;
				strBuilder[index] = symbol;
				strBuilder.Append(' ');
				index++;
				_offsetTmp = 0;
				_newLine = true;
			}
			
			// 特别处理非字母
			else
			{
				// The offset restarts after a letter or a newline. Each following symbol goes one
				// place further right, so "12" keeps its order: '1' at index, '2' at index+1.
				if (lastKey != 0 || _newLine)
				{
					_offsetTmp = 0;
				}
				strBuilder.Insert(index + _offsetTmp++, symbol);
				_newLine = false;
			}
			
			Debug.Log(String.Format("index= {0}, symbol={1:X4}", index, (UInt16)symbol));
		}
	}
}
