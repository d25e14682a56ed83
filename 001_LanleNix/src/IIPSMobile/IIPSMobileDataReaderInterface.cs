/*
 * Reads bytes at an offset of a file id into a buffer, and reports its last error.
 */
using System;

namespace IIPSMobile
{
    public interface IIPSMobileDataReaderInterface
    {
        bool Read(System.UInt32 fileId, ulong offset, byte[] buff, ref System.UInt32 readlength);
        System.UInt32 GetLastReaderError();
    }
}
