/*
 * Serializes a variable-length list of item-usage entries as a signed byte count, chNum, followed
 * by that many ItemUseNode records. Only the first chNum array slots are ever written. On reading,
 * the array is rebuilt to exactly chNum fresh nodes. Pack and unpack both enforce 0 to 100
 * entries. For example, chNum 3 packs to 1 + 3 × 10 = 31 bytes.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
	public class ItemUseRecord: tsf4g_csharp_interface,IPackable,IUnpackable
	{
		public sbyte chNum;	
		public ItemUseNode[] astItemUse;	
		/// <summary>
		/// Preallocates 100 empty nodes so a caller can fill entries and set chNum without
		/// allocating. Unpack later replaces this array with one of exactly chNum elements.
		/// </summary>
		public ItemUseRecord () 
		{
			astItemUse = new ItemUseNode[100];
				for (int i = 0; i < 100; i++)
				{
				astItemUse[i] = new ItemUseNode();
				}
			
		
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			
			return tdr_error;
		}
		
		/// <summary>
		/// Same guard as the other records: a null, empty or too-short array is rejected, and
		/// buffer and usedSize change only on success.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = (int)(destBuf.getUsedSize());
			}
			
			return iRet;			
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			// Zero or any value above 1 is clamped to 1 and passed unchanged to each node.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			tdr_error = destBuf.writeInt8(chNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			// A negative count cannot describe a list and is rejected.
			if (0 > chNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			// Caps the list at 100 entries, the preallocated capacity.
			if (100 < chNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// The array can be shorter than chNum after an unpack; for example, unpacking 3
			// entries and then setting chNum to 5 fails here instead of indexing past the end.
			if (astItemUse.Length < chNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
			
			// Only entries 0 to chNum-1 are packed; later slots are ignored.
			for (int astItemUse_i = 0; astItemUse_i < chNum; ++astItemUse_i)
			{
			tdr_error = astItemUse[astItemUse_i].pack(ref destBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			}
			

			return tdr_error;
		}
		
		
		/// <summary>
		/// usedSize is set regardless of the result, so after a failure it shows how many bytes
		/// were consumed.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = (int)(srcBuf.getUsedSize());
			
			return iRet;			
		}
		
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			tdr_error = srcBuf.readInt8(ref chNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			// The same range checks as pack are applied to the count read from the stream before
			// anything is allocated.
			if (0 > chNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (100 < chNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			
			// Replaces the existing array, discarding any preallocated or previously unpacked
			// nodes; chNum 0 yields an empty array.
			astItemUse = new ItemUseNode[chNum];
			for (int astItemUse_i = 0; astItemUse_i < chNum; astItemUse_i++)
			{
			astItemUse[astItemUse_i] = new ItemUseNode();
			}
			
			
			for (int astItemUse_i = 0; astItemUse_i < chNum; astItemUse_i++)
			{
				
			
			// A failure here returns with the array partly filled: earlier nodes hold read data,
			// later ones stay at defaults.
			tdr_error = astItemUse[astItemUse_i].unpack(ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			}
			
			return tdr_error;
		}
	}
};
