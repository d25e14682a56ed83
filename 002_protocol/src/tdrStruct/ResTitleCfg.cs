/*
 * Decodes a title config record into public fields. The record holds an integer id and type, name
 * and requirement strings bounded at 1024, and three integers. These are followed by icon and
 * small-icon strings bounded at 256, an icon-face string bounded at 8, a ribbon level, three
 * generic integer params and a signed-byte visibility flag. The byte-array load checks its
 * arguments and delegates to the TdrReadBuf load. That load clamps the version, reads each field
 * in declaration order and returns on the first non-success code.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResTitleCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public Int32 iTitleID;
        public Int32 iTitleType;
        public string szTitleName;
        /// <summary>
        /// The LENGTH_ constants mirror the counts 1024, 1024, 256, 256 and 8 that load passes to
        /// readFKString. Changing one side without the other breaks the agreement between them.
        /// </summary>
        public static readonly uint LENGTH_szTitleName = (uint)1024;
        public string szRequirement;
        public static readonly uint LENGTH_szRequirement = (uint)1024;
        public Int32 iLevel;
        public Int32 iAmount;
        public Int32 iInterval;
        public string szIcon;
        public static readonly uint LENGTH_szIcon = (uint)256;
        public string szSmallIcon;
        public static readonly uint LENGTH_szSmallIcon = (uint)256;
        public string szIconface;
        public static readonly uint LENGTH_szIconface = (uint)8;
        public Int32 iRibbonLevel;
        public Int32 iParam1;
        public Int32 iParam2;
        public Int32 iParam3;
        /// <summary>
        /// chVisible is an sbyte, read with readInt8 as the last field of the record.
        /// </summary>
        public sbyte chVisible;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size larger than the array, returns an error before
            // usedSize is written.
            if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf tempReadBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref tempReadBuf, cutVer);
            // usedSize reflects the read buffer after the attempt, whether or not decoding
            // succeeded.
            usedSize = tempReadBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                // A cutVer of 0, or one above 1, becomes 1, which meets BASEVERSION.
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32( ref iTitleID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iTitleType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            // Strings and integers alternate in the data: two integers, two 1024-count strings,
            // three integers, three strings, then four integers and the byte. The reads must keep
            // this sequence.
            int iSzTitleNameNum = 1024;
            iRet = srcBuf.readFKString(ref szTitleName, iSzTitleNameNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            int iSzRequirementNum = 1024;
            iRet = srcBuf.readFKString(ref szRequirement, iSzRequirementNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iLevel);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iAmount);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iInterval);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            int iSzIconNum = 256;
            iRet = srcBuf.readFKString(ref szIcon, iSzIconNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            int iSzSmallIconNum = 256;
            iRet = srcBuf.readFKString(ref szSmallIcon, iSzSmallIconNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            int iSzIconfaceNum = 8;
            // szIconface gets a count of 8, the smallest of the record's strings, matching
            // LENGTH_szIconface.
            iRet = srcBuf.readFKString(ref szIconface, iSzIconfaceNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iRibbonLevel);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            // iParam1 to iParam3 are read as plain integers, and nothing here gives them meaning.
            iRet = srcBuf.readInt32( ref iParam1);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iParam2);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iParam3);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            // The single byte is the final item, so a buffer that ends just before it fails here
            // after every other field has been set.
            iRet = srcBuf.readInt8( ref chVisible);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            return iRet;
        }
    }
}
