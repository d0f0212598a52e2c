/*
 * Inbound result of a recovery request. It is decoded by reading one 64-bit request ID and four
 * 32-bit values in declaration order, and can be printed for logging.
 */
using System.Runtime.InteropServices;
using System;


namespace Eldeto.Common
{
#pragma warning disable 169
    /// <summary>
    /// //回饼请求结果返回
    /// </summary>
    [Serializable]
    public class WPServer_RecoverCury : BasePacker
    {
        /// <summary>
        /// One Int64 plus four Int32 fields: 8 + 4 × 4 = 24 bytes.
        /// </summary>
        public const int _SIZE = 24;
        [MarshalAs(UnmanagedType.I8)]///回饼请求ID （行如time（null））
        public Int64 lAskID;
        [MarshalAs(UnmanagedType.I4)]///回饼差值（正值则是加回 负值代表减回）
        public Int32 iValvecrny;
        [MarshalAs(UnmanagedType.I4)]///回饼类别（如0是普通关卡 1是红包关卡）
        public Int32 iCategory;
        [MarshalAs(UnmanagedType.I4)]///回饼类型（如0是财神点 1是小游戏币 2是红集点 3是乐透星star）
        public Int32 iPriseType;
        [MarshalAs(UnmanagedType.I4)]///补充数值（恢复后的结果数值，如成功扣除20个财神点则等于剩余值）    
        public Int32 iPriseNum;

        /// <summary>
        /// Reading must follow this field order; swapping two lines would put each value into the
        /// wrong field.
        /// </summary>
        protected override void unpackMsgBody()
        {
            unpackField(out lAskID);
            unpackField(out iValvecrny);
            unpackField(out iCategory);
            unpackField(out iPriseType);
            unpackField(out iPriseNum);
        }
        public override String ToString()
        {
            // Puts the base class text before the body values.
            return String.Format("WPServer_RecoverCury.ToString: base={0},lAskID={1}, iValvecrny={2},iCategory={3},iPriseType={4},iPriseNum={5}",
               base.ToString(), lAskID, iValvecrny, iCategory, iPriseType, iPriseNum);
        }
    }
#pragma warning restore 169
}
