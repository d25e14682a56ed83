/*
 * Converts a list of up to five CSMatchShootData entries to bytes and back. The list is preceded
 * by a signed 32-bit count and followed by a CSVector3s and two fields gated by version. Pack
 * writes only the first iShotCount entries of astShotList. Unpack reads the count, checks its
 * range, and rebuilds astShotList at exactly that length before filling it. cutVer is clamped once
 * and passed to every nested pack or unpack, so the whole message uses one layout.
 */
using System;


namespace protocol
{
    public class CSMatchShotDataReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly UInt32 BASEVERSION = 1;
        /// <summary>
        /// Each VERSION_ constant is the first cutVer whose layout carries that field. Example:
        /// cutVer 400 carries both fields, while cutVer 399 carries only iWeaponResId.
        /// </summary>
        public static readonly UInt32 CURRVERSION = 685;
        public static readonly UInt32 VERSION_iWeaponResId = 121;
        public static readonly UInt32 VERSION_stAimPosition = 400;

        /// <summary>
        /// Fills all five slots, so a new object can be packed with any count from 0 to 5 once
        /// iShotCount and the entries are set.
        /// </summary>
        public CSMatchShotDataReq()
        {
              this.astShotList = new CSMatchShootData[5];
              for (int i = 0; i < 5; i++)
              {
                 astShotList[i] = new CSMatchShootData();
              }
              this.stFaceDirection = new CSVector3s();
              this.stAimPosition = new CSVector3s();
        }


        /// <summary>
        /// This is the number of astShotList entries on the wire; pack and unpack both accept only
        /// 0 through 5.
        /// </summary>
        public Int32 iShotCount;
        /// <summary>
        /// After unpack, the array's length equals the unpacked count rather than 5.
        /// </summary>
        public CSMatchShootData[] astShotList;
        public CSVector3s stFaceDirection;
        public Int32 iWeaponResId;
        public CSVector3s stAimPosition;



        /// <summary>
        /// Returns TDR_NO_ERROR and leaves every field unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Validates the array and size, packs through a TdrWriteBuf, and updates buffer and
        /// usedSize only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = srcBuf.getBeginPtr();
                usedSize = srcBuf.getUsedSize();
            }

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

               
               // The count is written before it is checked, so when one of the range errors below
               // is returned, destBuf already holds the count.
               iRet = destBuf.writeInt32(iShotCount);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Negative counts, counts above the capacity of 5, and counts larger than the current
            // array are each rejected with their own error code. Example: after unpacking 2
            // entries the array length is 2, so packing with iShotCount 3 fails the array check.
            if (0 > iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (5 < iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            if (astShotList.Length < iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }


            // Entries at index iShotCount and beyond are not written, and each entry gets the same
            // cutVer.
            for (int i0=0; i0< iShotCount; ++ i0)
            {


               iRet = astShotList[i0].pack(ref destBuf, cutVer);
               if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
            }
               iRet = stFaceDirection.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (VERSION_iWeaponResId <= cutVer)
            {
                iRet = destBuf.writeInt32(iWeaponResId);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            if (VERSION_stAimPosition <= cutVer)
            {
                iRet = stAimPosition.pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is taken from the read buffer whether or not unpacking succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

               
               // The count comes first on the wire and decides how many entries are read next.
               iRet = srcBuf.readInt32(ref iShotCount);


            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The same 0-to-5 range is enforced before allocating, which bounds the array built
            // below.
            if (0 > iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (5 < iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Replaces the array with iShotCount fresh entries. A count of 0 leaves an empty array
            // and skips the read loop.
            this.astShotList = new CSMatchShootData[iShotCount];
            for (int i = 0; i< iShotCount; ++ i)
            {
                 astShotList[i] = new CSMatchShootData();
            }

            for (int i0=0; i0< iShotCount; ++ i0)
            {


               iRet = astShotList[i0].unpack(ref srcBuf, cutVer);
               if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
            }
               iRet = stFaceDirection.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (VERSION_iWeaponResId <= cutVer)
            {
                iRet = srcBuf.readInt32(ref iWeaponResId);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else 
            {
                // Layouts before version 121 carry no weapon id, so it is zeroed rather than kept
                // from a previous unpack.
                iWeaponResId = 0;
            }

            if (VERSION_stAimPosition <= cutVer)
            {
                iRet = stAimPosition.unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else 
            {
                // Without aim data in the stream, stAimPosition's construct is called instead, and
                // any error it gives is returned.
                iRet = stAimPosition.construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
    };
}
