/*
 * Decodes an item information record from a binary buffer, mixing 32-bit integers with
 * fixed-length strings. The byte-array load validates the array and delegates to the reader-based
 * load. That load clamps the version and reads every field in declaration order, stopping at the
 * first failed read. Each string is read with a literal length that equals its LENGTH_ constant.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResItemInfo :  tsf4g_csharp_interface 
    {
        public  ResItemInfo()
        {
        }
        public int iItemResId;
		/// <summary>
		/// The loader does not use this constant; it passes the literal 32, so changing the size
		/// means editing both.
		/// </summary>
		public static readonly uint LENGTH_szItemName = 32;
		public string szItemName;
		public int iIsUseForSkill;
		public int iIsCanUse;
		public int iType;
		public static readonly uint LENGTH_szTypeName = 32;
		public string szTypeName;
		public int iSubType;
		public static readonly uint LENGTH_szSubTypeName = 32;
		public string szSubTypeName;
		public int iComposeID;
		public int iComposeRevID;
		public int iNeedCount;
		public static readonly uint LENGTH_szDescription = 512;
		public string szDescription;
		public int iPrice;
		public int iExp;
		public static readonly uint LENGTH_szAtlasSpriteName = 32;
		public string szAtlasSpriteName;
		public static readonly uint LENGTH_szSmallIconPath = 80;
		public string szSmallIconPath;
		public static readonly uint LENGTH_szLargeIconPath = 80;
		public string szLargeIconPath;
		public int iColor;
		public int iLootId;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

        public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Null, empty, or a size greater than the array length fails with the invalid-buffer
			// error before a reader is created.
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


			// Reading order is ID, name, two integers, type and its name, subtype and its name,
			// three compose values, description, price, experience, sprite name, two paths, color
			// and loot ID.
			iRet = srcBuf.readInt32(ref iItemResId);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			{
				Int32 cstrLength;

				// Each string sits in its own block so cstrLength can be redeclared per field; the
				// length passed is the fixed field size, not a length read from the buffer.
				cstrLength = 32;

				iRet = srcBuf.readFKString(ref szItemName, cstrLength);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			iRet = srcBuf.readInt32(ref iIsUseForSkill);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iIsCanUse);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iType);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			{
				Int32 cstrLength;

				cstrLength = 32;

				iRet = srcBuf.readFKString(ref szTypeName, cstrLength);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			iRet = srcBuf.readInt32(ref iSubType);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			{
				Int32 cstrLength;

				cstrLength = 32;

				iRet = srcBuf.readFKString(ref szSubTypeName, cstrLength);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			iRet = srcBuf.readInt32(ref iComposeID);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iComposeRevID);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iNeedCount);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			{
				Int32 cstrLength;

				// The description is the largest string at 512, against 32 for the names and 80
				// for the icon paths.
				cstrLength = 512;

				iRet = srcBuf.readFKString(ref szDescription, cstrLength);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			iRet = srcBuf.readInt32(ref iPrice);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iExp);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			{
				Int32 cstrLength;

				cstrLength = 32;

				iRet = srcBuf.readFKString(ref szAtlasSpriteName, cstrLength);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			{
				Int32 cstrLength;

				// Both icon paths use 80, and the small and large paths are read back to back.
				cstrLength = 80;

				iRet = srcBuf.readFKString(ref szSmallIconPath, cstrLength);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			{
				Int32 cstrLength;

				cstrLength = 80;

				iRet = srcBuf.readFKString(ref szLargeIconPath, cstrLength);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			iRet = srcBuf.readInt32(ref iColor);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// A failure here leaves every earlier field holding its new value while iLootId keeps
			// its previous one.
			iRet = srcBuf.readInt32(ref iLootId);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}
    }
}
