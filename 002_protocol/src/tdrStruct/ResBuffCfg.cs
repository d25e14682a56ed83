/*
 * Decodes a buff configuration record from a binary buffer. The reader-based load walks the fields
 * in declaration order. For the nested parts it passes the same reader and the clamped version
 * into each child's own load, so the children consume their bytes between the parent's fields. The
 * constructor creates every nested object up front because the loader calls into them without
 * creating them.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResBuffCfg :  tsf4g_csharp_interface 
    {
        public  ResBuffCfg()
        {
			// Three modification slots are allocated and filled so each can be loaded in place; a
			// null element would throw when its load is called.
			astModifications = new BuffModification[3];
			for (int i = 0; i < 3; i++)
			{
				astModifications[i] = new BuffModification();
			}
			stDependences = new BuffDependences();
			stEffect = new BuffEffect();
        }
        public int iID;
		public static readonly uint LENGTH_szBuffName = 64;
		public string szBuffName;
		public int iTargetType;
		public int iType;
		public int iSubType;
		public int iStackType;
		public int iCDTime;
		public int iPeriod;
		public int iMaxLayer;
		public int iModificationNum;
		public BuffModification[] astModifications;
		public BuffDependences stDependences;
		public BuffEffect stEffect;
		public short nIsShow;
		public static readonly uint LENGTH_szIconName = 64;
		public string szIconName;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

        public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || (buffer.GetLength(0)) == 0 || size > (buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf tempSrcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = this.load(ref tempSrcBuf, cutVer);

			usedSize = tempSrcBuf.getUsedSize();

			return iRet;
		}

        public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}


			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			iRet = srcBuf.readInt32(ref iID);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			{
				Int32 cstrLength;

				// The name is read as a fixed-length string of 64, matching LENGTH_szBuffName, so
				// the literal and the constant must change together.
				cstrLength = 64;

				iRet = srcBuf.readFKString(ref szBuffName, cstrLength);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			iRet = srcBuf.readInt32(ref iTargetType);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iType);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iSubType);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readInt32(ref iStackType);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iCDTime);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iPeriod);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaxLayer);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iModificationNum);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// An array shorter than three, for example one replaced by a caller, is rebuilt with
			// fresh objects; a longer one is kept and only its first three entries are loaded.
			if (astModifications.Length < 3)
			{
				astModifications = new BuffModification[3];
				for (int i = 0; i < 3; i++)
				{
					astModifications[i] = new BuffModification();
				}
			}
			// All three modification slots are read regardless of iModificationNum.
			for (int i=0; i<3; i++)
			{
				iRet = astModifications[i].load(ref srcBuf, cutVer);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}
			// Dependences come before the effect block and then nIsShow, so the reader must
			// consume these in exactly this order.
			iRet = stDependences.load(ref srcBuf, cutVer);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = stEffect.load(ref srcBuf, cutVer);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// nIsShow is read as a 16-bit field, unlike the 32-bit integers around it.
			iRet = srcBuf.readInt16(ref nIsShow);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			{
				Int32 cstrLength;

				cstrLength = 64;

				iRet = srcBuf.readFKString(ref szIconName, cstrLength);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}
			return iRet;
		}
    }
}
