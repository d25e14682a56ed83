/*
 * Encodes and decodes a report message: a gold count, then item, unit and battle structures, then
 * three version-gated members (a 64-bit sequence number from 98, a 32-bit start time from 294 and
 * a pickup structure from 624). Pack and unpack walk the members in the same fixed order and
 * return at the first error. The byte-array overloads only wrap the caller's array around the
 * buffer overloads. The stream carries no version tag or presence flags, so both sides must agree
 * on cutVer for later members to line up.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChlgReportReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 681;
	/// <summary>
	/// Each VERSION_ constant is the first cutVer at which the matching field appears on the wire;
	/// fields without one exist from BASEVERSION on.
	/// </summary>
	public static readonly uint VERSION_ullTCPSequency = 98;
	public int iGoldNum;
	public CSChlgItemInfo stChlgItemInfo;
	public ChlgUnitInfo stUnitInfo;
	public CSChlgBattlInfo stChlgBattlInfo;
	public ulong ullTCPSequency;
	public static readonly uint VERSION_dwClientStartTime = 294;
	public uint dwClientStartTime;
	public static readonly uint VERSION_stItemPickup = 624;
	public PickupEliteAndGoblinItem stItemPickup;
public CSChlgReportReq()
{
	stChlgItemInfo = new CSChlgItemInfo();
	stUnitInfo = new ChlgUnitInfo();
	stChlgBattlInfo = new CSChlgBattlInfo();
     
	stItemPickup = new PickupEliteAndGoblinItem();
}
	public TdrError.ErrorType construct() 	{ 
		TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
		return tdr_error; 
	}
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

		// The gold count and the three nested structures are unconditional, so they form a fixed
		// prefix of every encoding.
		tdr_error=destBuf.writeInt32(iGoldNum);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }
		tdr_error=stChlgItemInfo.pack(ref destBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
		tdr_error=stUnitInfo.pack(ref destBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
		tdr_error=stChlgBattlInfo.pack(ref destBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
        // Example: cutVer 300 writes the sequence number (98) and start time (294) but not the
        // pickup (624); cutVer 200 writes only the sequence number.
        if (cutVer < VERSION_ullTCPSequency) {
            
        } else {
			tdr_error=destBuf.writeUInt64(ullTCPSequency);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
	          	return tdr_error;
	        }
        }

        if (cutVer < VERSION_dwClientStartTime) {
            
        } else {
			tdr_error=destBuf.writeUInt32(dwClientStartTime);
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
        // usedSize is reported whether or not unpack succeeded.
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
		tdr_error=stChlgItemInfo.unpack(ref srcBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
		tdr_error=stUnitInfo.unpack(ref srcBuf, cutVer);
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

        // Each gate on unpack mirrors the one used on pack; a missing start time is set to 0 so
        // the object does not keep an older value.
        if (cutVer < VERSION_dwClientStartTime) {
            dwClientStartTime=0;
        } else {
			tdr_error=srcBuf.readUInt32(ref dwClientStartTime);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
	          	return tdr_error;
	        }
        }

        // For versions before 624 the pickup member is reset through construct() instead of being
        // read.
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
