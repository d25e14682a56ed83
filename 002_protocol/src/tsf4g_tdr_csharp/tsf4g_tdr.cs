using System;

namespace tsf4g_tdr_csharp
{
	/*
	* @brief 可打包接口
	*/
	public interface IPackable
	{
		/// <summary>
		/// Writes at most size bytes into buffer and reports the bytes written in usedSize; cutVer 0 (the default) writes the current version.
		/// </summary>
		TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0);
	}

	/*
	* @brief 可解包接口
	*/
	public interface IUnpackable
	{
		/// <summary>
		/// Reads from at most size bytes of buffer and reports the bytes consumed in usedSize.
		/// </summary>
		TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer);
	}
}
