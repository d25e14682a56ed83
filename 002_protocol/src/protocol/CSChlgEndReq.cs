/*
 * Encodes and decodes a request holding a gold count, an optional sub-level id, item and battle
 * info from nested structures, an optional 64-bit sequence number and an optional pickup
 * structure, in that fixed order. Each optional member has a VERSION_ constant and is on the wire
 * only when the effective cutVer is at least that value. Nothing in the bytes marks which members
 * are present, so the packing and unpacking sides must use the same cutVer or later members are
 * read from the wrong offsets. The byte-array overloads wrap the array and forward to the buffer
 * overloads.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChlgEndReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 681;
	/// <summary>
	/// Not gated by any version, so it is always the first value written and read.
	/// </summary>
	public int iGoldNum;
	public static readonly uint VERSION_iSubLevelId = 61;
	public int iSubLevelId;
	public CSChlgItemInfo stChlgItemInfo;
	public CSChlgBattlInfo stChlgBattlInfo;
	public static readonly uint VERSION_ullTCPSequency = 98;
	public ulong ullTCPSequency;
	public static readonly uint VERSION_stItemPickup = 624;
	public PickupEliteAndGoblinItem stItemPickup;
public CSChlgEndReq()
{
	stChlgItemInfo = new CSChlgItemInfo();
	stChlgBattlInfo = new CSChlgBattlInfo();
     
	stItemPickup = new PickupEliteAndGoblinItem();
}
	public TdrError.ErrorType construct() 	{ 
		TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
		return tdr_error; 
	}
	/// <summary>
	/// If the inner pack fails, usedSize stays unchanged even though some bytes may already be in
	/// the array.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)	{ 
		if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
         	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
		TdrWriteBuf destBuf=new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret) {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return ret;
	}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
        TdrError.ErrorType tdr_error=TdrError.ErrorType.TDR_NO_ERROR;
        
        if (cutVer==0 || cutVer > CURRVERSION) {
            cutVer = CURRVERSION;
        }
        if (cutVer < BASEVERSION) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

		tdr_error=destBuf.writeInt32(iGoldNum);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

        // Example: cutVer 80 writes iSubLevelId (gate 61) and skips both ullTCPSequency (98) and
        // stItemPickup (624); cutVer 0 becomes 681 and writes all three.
        if (cutVer < VERSION_iSubLevelId) {
            
        } else {
			tdr_error=destBuf.writeInt32(iSubLevelId);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
	          	return tdr_error;
	        }
        }
		// Nested structures get the already clamped cutVer and apply their own version gates to
		// it.
		tdr_error=stChlgItemInfo.pack(ref destBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
		tdr_error=stChlgBattlInfo.pack(ref destBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
        if (cutVer < VERSION_ullTCPSequency) {
            
        } else {
			tdr_error=destBuf.writeUInt64(ullTCPSequency);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
	          	return tdr_error;
	        }
        }

        if (cutVer < VERSION_stItemPickup) {
            
        } else {
			tdr_error=stItemPickup.pack(ref destBuf, cutVer);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
				return tdr_error;
			}
        }

        return tdr_error;
    }
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {   
		if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
         	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf=new TdrReadBuf(ref buffer,size);
        TdrError.ErrorType ret=unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;
	}
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)	{
        TdrError.ErrorType tdr_error=TdrError.ErrorType.TDR_NO_ERROR;
        
        if (cutVer==0 || cutVer > CURRVERSION) {
            cutVer = CURRVERSION;
        }
        if (cutVer < BASEVERSION) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

		tdr_error=srcBuf.readInt32(ref iGoldNum);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

        // When the version predates the field, the stream holds nothing for it, so it is zeroed
        // rather than keeping whatever the object held before.
        if (cutVer < VERSION_iSubLevelId) {
            iSubLevelId=0;
        } else {
			tdr_error=srcBuf.readInt32(ref iSubLevelId);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
	          	return tdr_error;
	        }
        }
		tdr_error=stChlgItemInfo.unpack(ref srcBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
		tdr_error=stChlgBattlInfo.unpack(ref srcBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
        if (cutVer < VERSION_ullTCPSequency) {
            ullTCPSequency=0;
        } else {
			tdr_error=srcBuf.readUInt64(ref ullTCPSequency);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
	          	return tdr_error;
	        }
        }

        // For versions before 624 the pickup member is reset through construct() instead of being
        // read, and an error from that reset still ends the unpack.
        if (cutVer < VERSION_stItemPickup) {
            tdr_error=stItemPickup.construct();
            if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
	          	return tdr_error;
	        }
        } else {
			tdr_error=stItemPickup.unpack(ref srcBuf, cutVer);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
				return tdr_error;
			}
        }

        return tdr_error;
   }
};

}
