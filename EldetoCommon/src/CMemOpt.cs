using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
	class CMemOpt
	{
		public static Byte[] StructToBytes(Object structObj)
		{
			//得到结构体的大小   
			Int32 size = Marshal.SizeOf(structObj);
			//创建byte数组   
			Byte[] bytes = new Byte[size];
			//分配结构体大小的内存空间   
			IntPtr structPtr = Marshal.AllocHGlobal(size);

			//将结构体拷到分配好的内存空间   
			Marshal.StructureToPtr(structObj, structPtr, false);

			//从内存空间拷到byte数组   
			Marshal.Copy(structPtr, bytes, 0, size);
			//释放内存空间   
			Marshal.FreeHGlobal(structPtr);

			return bytes;
		}

		//byte数组到结构体   
		public static Object BytesToStuct(Byte[] bytes, Type type)
		{
			//得到结构体的大小   
			Int32 size = Marshal.SizeOf(type);
			//byte数组长度小于结构体的大小   
			if (size > bytes.Length)
			{
				//返回空   
				return null;
			}
			//分配结构体大小的内存空间   
			IntPtr structPtr = Marshal.AllocHGlobal(size);
			//将byte数组拷到分配好的内存空间   
			Marshal.Copy(bytes, 0, structPtr, size);
			//将内存空间转换为目标结构体   
			Object obj = Marshal.PtrToStructure(structPtr, type);
			//释放内存空间   
			Marshal.FreeHGlobal(structPtr);
			//返回结构体   
			return obj;
		}

		public static void memset(Byte[] dest, Byte value, Int32 len)
		{
			for (Int32 i = 0; i < len; i++)
				dest[i] = value;
		}

		// 初始化数组
		public static void memset(Char[] dest, Char value, Int32 len)
		{
			for (Int32 i = 0; i < len; i++)
				dest[i] = value;
		}

		// 拷贝字符数组
		public static void memcpy(Byte[] dest, Byte[] src, Int32 len)
		{
			for (Int32 i = 0; i < len; i++)
				dest[i] = src[i];
		}
		
		public static void memcpy(SByte[] dest, SByte[] src, Int32 len)
		{
			for (Int32 i = 0; i < len; i++)
				dest[i] = src[i];
		}

		// 拷贝字符数组
		public static void memcpy(Char[] dest, Char[] src, Int32 len)
		{
			for (Int32 i = 0; i < len; i++)
				dest[i] = src[i];
		}

		// 拷贝整型数组
		public static void memcpy(Int32[] dest, Int32[] src, Int32 len)
		{
			for (Int32 i = 0; i < len; i++)
				dest[i] = src[i];
		}

		// 拷贝字符数组
		public static void memcpy(Char[] dest, Char[] src, Int32 len, Int32 destStartIndex, Int32 srcStartIndex)
		{
			for (Int32 i = 0; i < len; i++)
				dest[destStartIndex + i] = src[i + srcStartIndex];
		}

		public static void memcpy(Byte[] dest, Byte[] src, Int32 len, Int32 destStartIndex, Int32 srcStartIndex)
		{
			for (Int32 i = 0; i < len; i++)
				dest[destStartIndex + i] = src[i + srcStartIndex];
		}

		public static void memcpy(SByte[] dest, SByte[] src, Int32 len, Int32 destStartIndex, Int32 srcStartIndex)
		{
			for (Int32 i = 0; i < len; i++)
				dest[destStartIndex + i] = src[i + srcStartIndex];
		}

		public static void memcpy(SByte[] dest, Byte[] src, Int32 len, Int32 destStartIndex, Int32 srcStartIndex)
		{
			for (Int32 i = 0; i < len; i++)
				dest[destStartIndex + i] = (SByte)src[i + srcStartIndex];
		}
	}
}
