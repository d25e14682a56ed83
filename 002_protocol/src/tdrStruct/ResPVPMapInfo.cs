/*
 * Decodes one PVP map widget or bunker entry from a TDR byte stream: seven 32-bit integers, two
 * nested ResFKPosition records, a run of signed-byte flags, and one more integer. The array-based
 * load validates its input and delegates to the buffer-based load. The buffer-based load shares
 * its TdrReadBuf and clamped version with both positions, so they read in line with the
 * surrounding fields. The positions are created in the constructor and loaded in place.
 */
using System;

namespace tdrStruct
{
    public class ResPVPMapInfo :tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public ResPVPMapInfo()
        {
            // Both position objects must exist before load, because load calls load on them
            // directly rather than creating them.
            this.stPosition = new ResFKPosition();
            this.stCollider = new ResFKPosition();
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or for a size
            // larger than the array.
            if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // 0 or a version above CURRVERSION is replaced by CURRVERSION. The clamped value is
            // what the nested positions receive.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
              
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads the seven integer fields in order. Each nonzero error code is returned
            // unchanged.
            iRet = srcBuf.readInt32(ref this.iMapId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iWidgetID);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iWidgetType);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iBunkerID);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iHealth);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iTeamNum);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iGroupId);
            if (iRet != 0)
            {
                return iRet;
            }

            // The position record is decoded from the same buffer at the current offset. Its error
            // is passed straight up.
            iRet = this.stPosition.load(ref srcBuf, cutVer);
            if (iRet != 0)
            {
                return iRet;
            }

            // The collider is read right after the position, with the same reader and version.
            iRet = this.stCollider.load(ref srcBuf, cutVer);
            if (iRet != 0)
            {
                return iRet;
            }

            // The flags are signed 8-bit reads into SByte fields, one byte each if reads succeed.
            iRet = srcBuf.readInt8(ref this.chIsHealBunker);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref this.chIsPlayerSpawnPoint);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref this.chIsTransPoint);
            if (iRet != 0)
            {
                return iRet;
            }

            // This 32-bit integer sits between the single-byte flags, so changing its place shifts
            // chIsResourceBunker in the stream.
            iRet = srcBuf.readInt32(ref this.iTranBunkerId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref this.chIsResourceBunker);
            if (iRet != 0)
            {
                return iRet;
            }

            return iRet;
        }


        public int iMapId;
        public int iWidgetID;
        public int iWidgetType;
        public int iBunkerID;
        public int iHealth;
        public int iTeamNum;
        public int iGroupId;
        public ResFKPosition stPosition;
        public ResFKPosition stCollider;
        public SByte chIsHealBunker;
        public SByte chIsPlayerSpawnPoint;
        public SByte chIsTransPoint;
        public int iTranBunkerId;
        public SByte chIsResourceBunker;
    }
}
