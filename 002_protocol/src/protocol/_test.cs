/*
 * Defines message records that each write their fields one by one into a TdrWriteBuf and read them
 * back from a TdrReadBuf in the same order. Each class has two pack and two unpack overloads. The
 * byte-array overloads check the caller's array, wrap it, call the buffer overloads and report a
 * byte count. The buffer overloads do the field work and let a parent record hand one shared
 * buffer down to its children. Records with many entries write a count and then call pack or
 * unpack on each entry against that same buffer, so the entry bytes follow the count. Each method
 * returns the first error it hits and does not touch the fields after it.
 */
namespace protocol 
{
   /// <summary>
   /// Record holding a byte payload: a UInt16 count wLen, then wLen signed bytes from szData, with
   /// the count capped at 1024.
   /// </summary>
   public class CSClientData : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
   {
      public CSClientData ()
      {
         // The default array is as large as the 1024 cap, so a new instance can pack any allowed
         // wLen without TDR_ERR_VAR_ARRAY_CONFLICT. unpack later replaces it with an array of
         // exactly the received length.
         szData = new sbyte[1024];
      }
      
      /// <summary>
      /// Both version constants are 1. The clamp in pack and unpack turns a cutVer of 0 or anything
      /// above 1 into 1, so every accepted call runs with version 1.
      /// </summary>
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      /// <summary>
      /// Number of leading szData entries that pack writes. It must be at most 1024 and at most
      /// szData.Length, or pack fails.
      /// </summary>
      public ushort        wLen;
      public sbyte[]       szData;

      /// <summary>
      /// Does no setup and always returns TDR_NO_ERROR; the constructor has already set the
      /// defaults.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType construct()
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         return iRet;
         
      }
      
      /// <summary>
      /// Entry point for a raw array. It rejects a null or empty array, or a size larger than the
      /// array, then packs through a TdrWriteBuf limited to size bytes. Only on success are buffer
      /// and usedSize replaced with the writer's start array and byte count; on any error both keep
      /// the values the caller passed in.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         // Example: a 16-byte array with size 20 is rejected here, while size 16 or less goes on
         // to packing.
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            
         tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
         {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
         return iRet;
      }
         
      /// <summary>
      /// Writes one UInt16 for wLen, then one Int8 for each of the first wLen entries of szData.
      /// For wLen 3 that is one 16-bit write followed by three byte writes.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
         // A cutVer of 0 means the current version, and so does any value above CURRVERSION.
         // Example: 0 and 7 both become 1.
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         // Rejects a requested version older than the oldest layout this record supports.
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = destBuf.writeUInt16(wLen);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         // Enforces the declared 1024 maximum: 1024 passes and 1025 returns
         // TDR_ERR_REFER_SURPASS_COUNT.
         if ((1024) < wLen)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
         }
         // Needed because unpack shrinks szData to the received length. If wLen is then raised
         // above that length, this returns an error instead of letting the loop index past the end
         // of the array.
         if (szData.Length < wLen)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
         }
         // Only the first wLen bytes are written; any entries after them in szData are not sent.
         for (int i1 = 0; i1 < wLen; ++ i1)
         {
            iRet = destBuf.writeInt8(szData[i1]);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               return iRet;
         }
         return iRet;
      }
      
      /// <summary>
      /// Wraps the raw array in a TdrReadBuf limited to size bytes and decodes from its start.
      /// Unlike pack, usedSize is always set from the reader, even when decoding returns an error.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

         tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
         usedSize = srcBuf.getUsedSize();
         return iRet;
      }
      
      /// <summary>
      /// Reads the count and then the bytes, in the order pack wrote them. Fields read before an
      /// error keep their new values, so a failed unpack can leave the object partly updated.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = srcBuf.readUInt16(ref wLen);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         // The count is checked against 1024 before any array is allocated, so a bad count cannot
         // size szData beyond the cap.
         if ((1024) < wLen)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
         }

         // Replaces szData with an array of exactly wLen entries, dropping the 1024-entry default.
         // A wLen of 0 gives an empty array and the loop does not run.
         szData = new sbyte[wLen];

         for (int i1 = 0; i1 < wLen; ++ i1)
         {
            iRet = srcBuf.readInt8(ref szData[i1]);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               return iRet;
         }
         return iRet;
      }
   }


   /// <summary>
   /// Record with a fixed layout and no count: two UInt32 values and one UInt16, written and read
   /// in the order they are declared.
   /// </summary>
   public class PlayerTimeActInfoOne : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
   {
      public PlayerTimeActInfoOne ()
      {
      }
      
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      public uint dwLastRefreshTime;
      public uint dwID;
      public ushort        wCount;

      public tsf4g_tdr_csharp.TdrError.ErrorType construct()
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         return iRet;
         
      }
      
      /// <summary>
      /// Same raw-array wrapper as the other records: it checks the array, packs through a writer
      /// limited to size bytes, and updates buffer and usedSize only on success.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            
         tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
         {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
         return iRet;
      }
         
      /// <summary>
      /// The bytes carry no field tags, so this order must match unpack exactly: dwLastRefreshTime,
      /// dwID, then wCount.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = destBuf.writeUInt32(dwLastRefreshTime);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = destBuf.writeUInt32(dwID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = destBuf.writeUInt16(wCount);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         return iRet;
      }
      
      /// <summary>
      /// Sets usedSize from the reader whether or not the decode succeeded.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

         tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
         usedSize = srcBuf.getUsedSize();
         return iRet;
      }
      
      /// <summary>
      /// Reads the three fields straight into this instance in pack's order. If a later field
      /// fails, the earlier ones have already been overwritten.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = srcBuf.readUInt32(ref dwLastRefreshTime);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = srcBuf.readUInt32(ref dwID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = srcBuf.readUInt16(ref wCount);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         return iRet;
      }
   }

   /// <summary>
   /// Record holding a UInt16 wCount followed by a fixed block of 20 PlayerTimeActInfoOne entries.
   /// </summary>
   public class PlayerTimeActInfo : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
   {
      public PlayerTimeActInfo ()
      {
         // Every slot is filled because pack and unpack call a method on each of the 20 entries; a
         // null slot would throw a NullReferenceException.
         astActInfo = new PlayerTimeActInfoOne[20];
		  for (int i=0; i<20; i++)
		  {
			  astActInfo[i] = new PlayerTimeActInfoOne();
		  }
      }
      
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      /// <summary>
      /// Written and read as a plain field. Neither loop below uses it, so it does not limit how
      /// many entries are sent.
      /// </summary>
      public ushort        wCount;
      public PlayerTimeActInfoOne[]      astActInfo;

      public tsf4g_tdr_csharp.TdrError.ErrorType construct()
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         return iRet;
         
      }
      
      /// <summary>
      /// Same raw-array wrapper as the other records. For this type the packed size does not change
      /// with wCount, because all 20 entries are always written.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            
         tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
         {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
         return iRet;
      }
         
      /// <summary>
      /// Writes wCount, then calls pack on each of the 20 entries against the same destBuf. Each
      /// entry's bytes therefore follow the previous entry's directly.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = destBuf.writeUInt16(wCount);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         // The limit is the fixed 20, not wCount. Example: with wCount 3, all 20 entries are still
         // written, including 17 that may hold only default zeros.
         for (int i1 = 0; i1 < 20; ++ i1)
         {
            // cutVer has already been clamped here, so every entry packs with the same version as
            // this record.
            iRet = astActInfo[i1].pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               return iRet;
         }
         return iRet;
      }
      
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

         tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
         usedSize = srcBuf.getUsedSize();
         return iRet;
      }
      
      /// <summary>
      /// Reads wCount, then decodes the 20 entries in place from the same srcBuf, continuing where
      /// the previous entry stopped.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = srcBuf.readUInt16(ref wCount);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

         // Decodes into the existing objects instead of allocating new ones. astActInfo must
         // therefore still hold 20 non-null entries when unpack is called, or the loop throws.
         for (int i1 = 0; i1 < 20; ++ i1)
         {
            iRet = astActInfo[i1].unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               return iRet;
         }
         return iRet;
      }
   }

   /// <summary>
   /// Record with a fixed layout: four signed 32-bit values written back to back in the order they
   /// are declared.
   /// </summary>
   public class ListSendInfo : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
   {
      public ListSendInfo ()
      {
      }
      
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      public int iMailSendMaxID;
      public int iBattleAttackLogSendMaxID;
      public int iBattleDefenseLogSendMaxID;
      public int iFriendFightLogSendMaxID;

      public tsf4g_tdr_csharp.TdrError.ErrorType construct()
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         return iRet;
         
      }
      
      /// <summary>
      /// Same raw-array wrapper as the other records; buffer and usedSize change only on success.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            
         tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
         {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
         return iRet;
      }
         
      /// <summary>
      /// The write order iMailSendMaxID, iBattleAttackLogSendMaxID, iBattleDefenseLogSendMaxID,
      /// iFriendFightLogSendMaxID must stay in step with unpack.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = destBuf.writeInt32(iMailSendMaxID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = destBuf.writeInt32(iBattleAttackLogSendMaxID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = destBuf.writeInt32(iBattleDefenseLogSendMaxID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = destBuf.writeInt32(iFriendFightLogSendMaxID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         return iRet;
      }
      
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

         tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
         usedSize = srcBuf.getUsedSize();
         return iRet;
      }
      
      /// <summary>
      /// Reads the four values in pack's order. An error on a later value leaves the earlier fields
      /// already updated.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = srcBuf.readInt32(ref iMailSendMaxID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = srcBuf.readInt32(ref iBattleAttackLogSendMaxID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = srcBuf.readInt32(ref iBattleDefenseLogSendMaxID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = srcBuf.readInt32(ref iFriendFightLogSendMaxID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         return iRet;
      }
   }

   /// <summary>
   /// Record holding up to 20 UInt64 values in BattleID, preceded by an unsigned 8-bit count bNum.
   /// </summary>
   public class BattleHistoryGIDList : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
   {
      public BattleHistoryGIDList ()
      {
         // The default capacity matches the 20-entry cap, so a new instance can pack any valid
         // bNum.
         BattleID = new ulong[20];
      }
      
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      /// <summary>
      /// Being a byte, this count cannot be negative, so only the upper limit of 20 needs a check.
      /// </summary>
      public byte          bNum;
      public ulong[]       BattleID;

      public tsf4g_tdr_csharp.TdrError.ErrorType construct()
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         return iRet;
         
      }
      
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            
         tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
         {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
         return iRet;
      }
         
      /// <summary>
      /// Writes bNum as a UInt8, checks it, then writes the first bNum values of BattleID as
      /// UInt64s.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = destBuf.writeUInt8(bNum);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         // Example: bNum 20 passes, bNum 21 returns TDR_ERR_REFER_SURPASS_COUNT, and bNum 0 leaves
         // only the count written.
         if ((20) < bNum)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
         }
         // Needed because unpack replaces BattleID with an array of the received length. A later
         // pack with a larger bNum returns TDR_ERR_VAR_ARRAY_CONFLICT instead of indexing past the
         // end.
         if (BattleID.Length < bNum)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
         }
         for (int i1 = 0; i1 < bNum; ++ i1)
         {
            iRet = destBuf.writeUInt64(BattleID[i1]);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               return iRet;
         }
         return iRet;
      }
      
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

         tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
         usedSize = srcBuf.getUsedSize();
         return iRet;
      }
      
      /// <summary>
      /// Reads bNum, checks it against 20, replaces BattleID with an array of that size, and fills
      /// it from srcBuf.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = srcBuf.readUInt8(ref bNum);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         // The count is checked before allocation, so values 21 to 255 are rejected without
         // creating an array.
         if ((20) < bNum)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
         }

         // The old array, including its default 20 entries, is discarded. After this,
         // BattleID.Length equals bNum, so bNum 0 gives an empty array.
         BattleID = new ulong[bNum];

         for (int i1 = 0; i1 < bNum; ++ i1)
         {
            iRet = srcBuf.readUInt64(ref BattleID[i1]);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               return iRet;
         }
         return iRet;
      }
   }

   /// <summary>
   /// Record with a fixed layout: a signed 32-bit iResID followed by two signed bytes X and Y, each
   /// ranging from -128 to 127.
   /// </summary>
   public class OneBattleChest : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
   {
      public OneBattleChest ()
      {
      }
      
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      public int iResID;
      public sbyte         X;
      public sbyte         Y;

      public tsf4g_tdr_csharp.TdrError.ErrorType construct()
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         return iRet;
         
      }
      
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            
         tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
         {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
         return iRet;
      }
         
      /// <summary>
      /// The write order iResID, X, Y must match unpack. A parent record packs these fields inline,
      /// with no count or separator between entries.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = destBuf.writeInt32(iResID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = destBuf.writeInt8(X);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = destBuf.writeInt8(Y);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         return iRet;
      }
      
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

         tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
         usedSize = srcBuf.getUsedSize();
         return iRet;
      }
      
      /// <summary>
      /// Reads the three fields in pack's order from the shared reader. A parent's loop relies on
      /// this method reading exactly what pack wrote, so the next entry starts in the right place.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = srcBuf.readInt32(ref iResID);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = srcBuf.readInt8(ref X);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         iRet = srcBuf.readInt8(ref Y);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         return iRet;
      }
   }

   /// <summary>
   /// Record holding up to 50 OneBattleChest entries, preceded by a signed 8-bit count chNum.
   /// </summary>
   public class BattleChestList : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
   {
      public BattleChestList ()
      {
         // All 50 slots are created up front, so pack can call pack on any entry below a valid
         // chNum without finding a null.
         astChest = new OneBattleChest[50];
		  for (int i=0; i<50; i++)
		  {
			  astChest[i] = new OneBattleChest();
		  }
      }
      
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      /// <summary>
      /// Signed, so it needs a check for negative values; the accepted range is 0 to 50.
      /// </summary>
      public sbyte         chNum;
      public OneBattleChest[]      astChest;

      public tsf4g_tdr_csharp.TdrError.ErrorType construct()
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         return iRet;
         
      }
      
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            
         tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
         {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
         return iRet;
      }
         
      /// <summary>
      /// Writes chNum, runs the range and array-length checks, then packs only the first chNum
      /// entries against the same destBuf.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = destBuf.writeInt8(chNum);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         // Example: chNum -1 returns TDR_ERR_MINUS_REFER_VALUE here, and 51 returns
         // TDR_ERR_REFER_SURPASS_COUNT on the next check.
         if ((0) > chNum)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
         }
         if ((50) < chNum)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
         }
         // Needed because unpack resizes astChest to the received count. Raising chNum afterwards
         // without growing the array would otherwise index past its end.
         if (astChest.Length < chNum)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
         }
         // Only the first chNum entries are written. PlayerTimeActInfo, by contrast, always writes
         // its whole fixed array.
         for (int i1 = 0; i1 < chNum; ++ i1)
         {
            iRet = astChest[i1].pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               return iRet;
         }
         return iRet;
      }
      
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

         tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
         usedSize = srcBuf.getUsedSize();
         return iRet;
      }
      
      /// <summary>
      /// Reads chNum, checks its range, rebuilds astChest with exactly that many new entries, and
      /// decodes each one from the shared srcBuf.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         
         if ((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         iRet = srcBuf.readInt8(ref chNum);
         if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
         // A negative byte is rejected before it can be used as an array size; new
         // OneBattleChest[-1] would throw.
         if ((0) > chNum)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
         }
         if ((50) < chNum)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
         }

         // Allocates fresh entries rather than reusing the old ones, so no values from an earlier
         // decode remain. A chNum of 0 gives an empty array.
         astChest = new OneBattleChest[chNum];
		  for (int i=0; i<chNum; i++)
		  {
			  astChest[i] = new OneBattleChest();
		  }

         // Each entry reads from the same srcBuf, continuing where the previous one stopped. The
         // first failing entry stops the loop, leaving later entries at their default values.
         for (int i1 = 0; i1 < chNum; ++ i1)
         {
            iRet = astChest[i1].unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               return iRet;
         }
         return iRet;
      }
   }
}
