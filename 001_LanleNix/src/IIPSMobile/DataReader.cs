/*
 * Wraps a native reader handle and forwards reads and error queries to the apollo library, with a
 * guard against a zero handle.
 */
using System;
using System.Runtime.InteropServices;

namespace IIPSMobile
{
public class DataReader : IIPSMobileDataReaderInterface
{
	/// <summary>
	/// Native entry points take the handle explicitly; Read returns a byte in which 0 means
	/// failure.
	/// </summary>
	[DllImport("apollo", EntryPoint="Read", ExactSpelling=true)]
	private static extern byte Read( IntPtr dataReader, UInt32 fileId, UInt64 offset, Byte[] buff, ref UInt32 readlength );
	[DllImport("apollo", EntryPoint="GetLastReaderError", ExactSpelling=true)]
	private static extern UInt32 GetLastReaderError( IntPtr reader );

	public IntPtr mDataReader = IntPtr.Zero;

	public DataReader(IntPtr Reader)
		{
		mDataReader = Reader;
		}

	/// <summary>
	/// Reads the specified file identifier.
	/// </summary>
	/// <returns><c>true</c>, if read succeeded, <c>false</c> otherwise.</returns>
	/// <param name="fileId">文件的Id</param>
	/// <param name="offset">文件的偏移</param>
	/// <param name="buff">Buff.</param>
	/// <param name="readlength"></param>
	public bool Read( UInt32 fileId,UInt64 offset, Byte[] buff, ref UInt32 readlength)
	{
		// A zero handle reports failure without calling native code. Otherwise any nonzero native
		// result counts as success, and readlength holds whatever the native call wrote back.
		if(mDataReader == IntPtr.Zero)
		{
			return false;
		}
		byte result = Read(mDataReader,fileId, offset, buff, ref readlength);
		if(result == 0)
		{
			return false;
		}
		return true;
	}
	public UInt32 GetLastReaderError()
	{
		// Returns 0 for a zero handle instead of calling into the library.
		if(mDataReader == IntPtr.Zero)
		{
			return 0;
		}

		return GetLastReaderError(mDataReader);
	}
}
}
