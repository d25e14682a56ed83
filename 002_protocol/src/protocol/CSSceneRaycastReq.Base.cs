/*
 * Holds a scene raycast request, a start point, an end point and shot data, and copies it to and
 * from a TDR buffer. The byte-array overloads wrap the caller's array and call the buffer-based
 * pack and unpack. These clamp the version and then handle the server time, the role id, six
 * floats giving start and end coordinates, and the nested shot data. The room id and attacker char
 * id follow only when the clamped version is 584 or higher, so the version chosen decides the
 * length of the encoding.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;
    
    public class CSSceneRaycastReq: tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSSceneRaycastReq()
        {
            // Only the nested shot data needs an object; every other field is a value type.
            stShootData = new CSMatchShootData();
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 685;

        /// <summary>
        /// Lowest cutVer at which each trailing field is written and read; both of these fields
        /// appear at version 584.
        /// </summary>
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
            
            // buffer and usedSize are updated only after a successful pack.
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

            // A cutVer of 0, or one above 685, becomes 685; any value from 1 to 685 is kept and
            // picks which optional fields are included.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            
            // Start coordinates come as X, Y, Z and then end coordinates as X, Y, Z; unpack reads
            // them back in the same order.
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
            
            ret = destBuf.writeFloat(fStartX);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeFloat(fStartY);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeFloat(fStartZ);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeFloat(fEndX);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeFloat(fEndY);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeFloat(fEndZ);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // The nested shot data gets the same clamped version, so its own optional fields
            // follow the same choice.
            ret = stShootData.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // At cutVer 500 both optional fields are left out and the encoding ends after the shot
            // data; at 584 or above, or at 0, both are written, room id first.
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

            TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
            // usedSize is set even when unpacking fails partway.
            usedSize = srcBuf.getUsedSize();
            
            return ret;
        }
        
        /// <summary>
        /// The cutVer given here must match the one used to pack, since it decides whether the two
        /// trailing fields are read.
        /// </summary>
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
            
            ret = srcBuf.readFloat(ref fStartX);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readFloat(ref fStartY);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readFloat(ref fStartZ);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readFloat(ref fEndX);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readFloat(ref fEndY);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readFloat(ref fEndZ);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = stShootData.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // When the version is below 584 the field is not in the input, so it is reset to 0
            // rather than keeping an older value.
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
                // Reset for the same reason as the room id, so a short encoding always yields 0
                // here.
                wAttackerCharId = 0;
            }

            return ret;
        }
        
        public uint dwServerTime;
        public ulong ullRoleID;
        public float fStartX;
        public float fStartY;
        public float fStartZ;
        public float fEndX;
        public float fEndY;
        public float fEndZ;
        public CSMatchShootData stShootData;
        /// <summary>
        /// Present on the wire only from version 584 on; otherwise 0 after an unpack.
        /// </summary>
        public ulong ullRoomId;
        public ushort wAttackerCharId;
    }
}
