/*
 * Holds the result of a scene raycast and copies it to and from a TDR buffer. The byte-array
 * overloads wrap the array and call the buffer-based pack and unpack, which clamp the version and
 * then handle the server time, the role id, a one-byte reach flag and the nested shot data. A room
 * id and attacker char id follow only when the clamped version is 584 or higher. Apart from the
 * reach flag standing in place of the six coordinates, the layout matches the request's.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;
    
    public class CSSceneRaycastRsp: tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSSceneRaycastRsp()
        {
            stShootData = new CSMatchShootData();
        }
        
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// A cutVer of 0 or above 685 is treated as 685 by both pack and unpack.
        /// </summary>
        public static readonly uint CURRVERSION = 685;

        public static readonly uint VERSION_ullRoomId = 584;
        public static readonly uint VERSION_wAttackerCharId = 584;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            return ret;
        }
        
        
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
             if (null == buffer || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            
            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            
            // On failure the caller's buffer and usedSize are left unchanged.
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            
            return ret;
        }
        
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            
            ret = destBuf.writeUInt32(dwServerTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeUInt64(ullRoleID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // The reach flag is written as a single unsigned byte, directly before the shot data.
            ret = destBuf.writeUInt8(bCanReach);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = stShootData.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // Below version 584 the encoding ends after the shot data; for example cutVer 300
            // leaves out both trailing fields.
            if (VERSION_ullRoomId <= cutVer)
            {
                ret = destBuf.writeUInt64(ullRoomId);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            if (VERSION_wAttackerCharId <= cutVer)
            {
                ret = destBuf.writeUInt16(wAttackerCharId);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            return ret;
        }
        
        
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            // usedSize shows how many bytes were read, even when an error is returned.
            TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            
            return ret;
        }
        
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            
            ret = srcBuf.readUInt32(ref dwServerTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readUInt64(ref ullRoleID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readUInt8(ref bCanReach);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = stShootData.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // The version passed here must match the one used to pack, or the trailing fields are
            // misread or missed.
            if (VERSION_ullRoomId <= cutVer)
            {
                ret = srcBuf.readUInt64(ref ullRoomId);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                // When the field is absent at this version it is set to 0, so a stale value cannot
                // survive from an earlier unpack.
                ullRoomId = 0;
            }
            
            if (VERSION_wAttackerCharId <= cutVer)
            {
                ret = srcBuf.readUInt16(ref wAttackerCharId);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                // Absent below version 584, so it is reset to 0 in the same way.
                wAttackerCharId = 0;
            }

            return ret;
        }
        
        public uint dwServerTime;
        public ulong ullRoleID;
        /// <summary>
        /// Carried as one unsigned byte and copied through as read; no value range is checked here.
        /// </summary>
        public byte bCanReach;
        public CSMatchShootData stShootData;
        public ulong ullRoomId;
        public ushort wAttackerCharId;
    }
}
