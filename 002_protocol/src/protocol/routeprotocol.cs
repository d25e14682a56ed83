/*
 * Converts a set of room messages between their field values and a byte buffer, and back. Each
 * class pairs a byte-array pack/unpack wrapper, which checks the array and wraps it in a
 * TdrWriteBuf or TdrReadBuf, with a buffer-level overload that does the field work. The
 * buffer-level methods first clamp cutVer, then write or read the fields in one fixed order, and
 * hand nested records the same clamped cutVer. A field tagged with a VERSION constant goes on the
 * wire only when cutVer reaches that value; on read it is zeroed otherwise. Each step returns its
 * error at once, so a failure stops the walk partway, and pack and unpack must visit fields in the
 * same order.
 */
using System;

using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// Its wire form is only the nested player record, wrapped in this class's version clamp; there are
/// no fields of its own to write.
/// </summary>
public class CSRoomJoinNotify : tsf4g_csharp_interface , IPackable, IUnpackable
{
      /// <summary>
      /// Allocated in the constructor, so pack and unpack never meet a null here; unpack fills this
      /// same instance rather than replacing it.
      /// </summary>
      public CSRoomPlayerData stJoinplayer;
      public CSRoomJoinNotify ()
      {
            stJoinplayer = new CSRoomPlayerData();
      }
      /// <summary>
      /// After the clamp, cutVer lies between BASEVERSION and CURRVERSION. For example, 0 or 700
      /// both become 618, while 300 passes through unchanged to the nested record.
      /// </summary>
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 618;
      /// <summary>
      /// Does no work and always reports success; the constructor already set up the one nested
      /// record.
      /// </summary>
      public TdrError.ErrorType construct()
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
      }
      /// <summary>
      /// Byte-array entry point. It rejects a null or empty array, or a size larger than the array,
      /// then packs through a TdrWriteBuf limited to size bytes. buffer and usedSize are assigned
      /// only on success, so after an error usedSize keeps the value the caller passed in.
      /// </summary>
      public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int  usedSize, UInt32 cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                  // usedSize is the number of bytes the write buffer reports as written, and it is
                  // the length the caller should send from buffer.
                  buffer = destBuf.getBeginPtr();
                  usedSize = destBuf.getUsedSize();
            }

            return terr;
      }

      /// <summary>
      /// Buffer-level pack; enclosing messages call this overload so that this record's bytes land
      /// inside the same TdrWriteBuf as theirs.
      /// </summary>
      public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means "newest", and a cutVer newer than this type knows is capped, so
            // callers can pass one global version to every message.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Handing down the clamped cutVer lets the nested record leave out the same newer
            // fields that the caller asked to drop.
            terr = this.stJoinplayer.pack(ref destBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }


            return terr;
      }

      /// <summary>
      /// Unlike the pack wrapper, this one sets usedSize even when unpack fails, so the caller can
      /// see how many bytes were consumed before the error.
      /// </summary>
      public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return terr;
      }

      /// <summary>
      /// Reads the fields in exactly the order pack wrote them; any change to one method has to be
      /// mirrored in the other, or every later field is misread.
      /// </summary>
      public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The nested record reads from the same srcBuf, so whatever it consumes moves the read
            // position for anything after it.
            terr = this.stJoinplayer.unpack(ref srcBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }


            return terr;
      }
}
}


namespace protocol
{
/// <summary>
/// Wire order is: room info, player count, that many player records, then the versioned tail. The
/// tail holds wCharactorId from version 156, dwCountDown from 159, and the onlooker count and list
/// from 431.
/// </summary>
public class CSRoomJoinRsp : tsf4g_csharp_interface , IPackable, IUnpackable
{
      public RoomInfo stRoomInfo;
      /// <summary>
      /// Count that decides how many astPlayerList entries are written or read; pack and unpack
      /// both require it to be between 0 and 10.
      /// </summary>
      public Int32 iPlayerCount;
      /// <summary>
      /// Holds ten entries after construction; unpack swaps in a new array of exactly iPlayerCount
      /// entries.
      /// </summary>
      public CSRoomPlayerData[] astPlayerList;
      public UInt16 wCharactorId;
      public UInt32 dwCountDown;
      /// <summary>
      /// Same role as iPlayerCount, but for astOnlookerList, and it appears on the wire only when
      /// cutVer is at least 431.
      /// </summary>
      public Int32 iOnlookerCount;
      public CSRoomPlayerData[] astOnlookerList;
      public CSRoomJoinRsp ()
      {
            stRoomInfo = new RoomInfo();
            // Filling all ten slots up front lets a caller set any count up to 10 and pack without
            // allocating entries first.
            astPlayerList = new CSRoomPlayerData[10];
            for( int i = 0; i < 10; i++ )
            {
                  astPlayerList[i] = new CSRoomPlayerData();
            }
            astOnlookerList = new CSRoomPlayerData[10];
            for( int i = 0; i < 10; i++ )
            {
                  astOnlookerList[i] = new CSRoomPlayerData();
            }
      }
      /// <summary>
      /// Example of the versioned tail: cutVer 200 writes wCharactorId and dwCountDown but no
      /// onlookers; cutVer 100 writes only room info and players; cutVer 0 becomes 659 and writes
      /// everything.
      /// </summary>
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 659;
      public static readonly uint VERSION_wCharactorId = 156;
      public static readonly uint VERSION_dwCountDown = 159;
      public static readonly uint VERSION_iOnlookerCount = 431;
      /// <summary>
      /// Both onlooker constants are 431, so the count and the list it sizes always appear or
      /// vanish together.
      /// </summary>
      public static readonly uint VERSION_astOnlookerList = 431;
      public TdrError.ErrorType construct()
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
      }
      public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int  usedSize, UInt32 cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                  buffer = destBuf.getBeginPtr();
                  usedSize = destBuf.getUsedSize();
            }

            return terr;
      }

      public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Room info comes first, so its size, which depends on its own handling of cutVer,
            // shifts every field after it.
            terr = this.stRoomInfo.pack(ref destBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }

            // The count is written before it is range-checked. A bad count therefore fails after
            // its bytes are already in destBuf, and the byte-array wrapper then reports the error
            // without updating usedSize.
            terr = destBuf.writeInt32(this.iPlayerCount);
            if (terr != TdrError.ErrorType.   TDR_NO_ERROR)
            {
                  return terr;
            }
            // Worked cases: -1 gives MINUS_REFER_VALUE; 11 gives REFER_SURPASS_COUNT; 5 against an
            // array left at length 3 by an earlier unpack gives VAR_ARRAY_CONFLICT.
            if (0 > this.iPlayerCount)
            {
                  return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (10 < this.iPlayerCount)
            {
                  return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (astPlayerList.Length < this.iPlayerCount)
            {
                  return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first iPlayerCount entries are sent; any slots beyond the count are
            // ignored.
            for(int i = 0; i < this.iPlayerCount; i++)
            {
                  terr = this.astPlayerList[i].pack(ref destBuf, cutVer);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }

            // For cutVer below 156 this field is skipped entirely, so the reader must use the same
            // cutVer to avoid reading later bytes as this one.
            if (VERSION_wCharactorId <= cutVer)
            {
                  terr = destBuf.writeUInt16(this.wCharactorId);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }


            if (VERSION_dwCountDown <= cutVer)
            {
                  terr = destBuf.writeUInt32(this.dwCountDown);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }


            // The onlooker count is written only from version 431; below that, neither the count
            // nor the list reaches the wire.
            if (VERSION_iOnlookerCount <= cutVer)
            {
                  terr = destBuf.writeInt32(this.iOnlookerCount);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }

            if (VERSION_astOnlookerList <= cutVer)
            {
                  // The same three checks as for players, applied to the onlooker count after it
                  // has been written.
                  if (0 > this.iOnlookerCount)
                  {
                        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                  }
                  if (10 < this.iOnlookerCount)
                  {
                        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                  }
                  if (astOnlookerList.Length < this.iOnlookerCount)
                  {
                        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                  }
                  // As with players, only the first iOnlookerCount entries are packed.
                  for(int i = 0; i < this.iOnlookerCount; i++)
                  {
                        terr = this.astOnlookerList[i].pack(ref destBuf, cutVer);
                        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                        {
                              return terr;
                        }
                  }

            }


            return terr;
      }

      /// <summary>
      /// Sets usedSize even on failure, reporting how far reading got.
      /// </summary>
      public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return terr;
      }

      public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = this.stRoomInfo.unpack(ref srcBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }

            // The player count read here becomes the field itself, so after a failed unpack the
            // instance can hold a count that disagrees with astPlayerList.
            terr = srcBuf.readInt32(ref this.iPlayerCount);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }
            // The range is checked before allocation, so a count read from the wire can only size
            // the array between 0 and 10 entries.
            if (0 > this.iPlayerCount)
            {
                  return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (10 < this.iPlayerCount)
            {
                  return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaces the ten-slot array with one sized to the count; a count of 0 leaves an
            // empty array. A later pack with a larger count then needs a new array, or it fails
            // with VAR_ARRAY_CONFLICT.
            astPlayerList = new CSRoomPlayerData[iPlayerCount];
            for( int i = 0; i < this.iPlayerCount; i++ )
            {
                  astPlayerList[i] = new CSRoomPlayerData();
            }
            // Fresh entries are created first and then each one reads its own bytes in turn from
            // srcBuf.
            for(int i = 0; i < this.iPlayerCount; i++)
            {
                  terr = this.astPlayerList[i].unpack(ref srcBuf, cutVer);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }

            if (VERSION_wCharactorId <= cutVer)
            {
                  terr = srcBuf.readUInt16(ref this.wCharactorId);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }
            else
            {
                  // Fields missing from an older cutVer are set to 0, so values from a previous
                  // unpack into this instance do not carry over.
                  this.wCharactorId = 0;
            }

            if (VERSION_dwCountDown <= cutVer)
            {
                  terr = srcBuf.readUInt32(ref this.dwCountDown);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }
            else
            {
                  this.dwCountDown = 0;
            }

            if (VERSION_iOnlookerCount <= cutVer)
            {
                  terr = srcBuf.readInt32(ref this.iOnlookerCount);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }
            else
            {
                  // Forcing the count to 0 here means the else branch below sees 0: both range
                  // checks pass, its construct loop runs zero times, and astOnlookerList keeps
                  // whatever array it already had.
                  this.iOnlookerCount = 0;
            }

            if (VERSION_astOnlookerList <= cutVer)
            {
                  if (0 > this.iOnlookerCount)
                  {
                        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                  }
                  if (10 < this.iOnlookerCount)
                  {
                        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                  }
                  // Like the player list, the onlooker array is rebuilt to exactly the count read,
                  // from 0 to 10 entries.
                  astOnlookerList = new CSRoomPlayerData[iOnlookerCount];
                  for( int i = 0; i < this.iOnlookerCount; i++ )
                  {
                        astOnlookerList[i] = new CSRoomPlayerData();
                  }
                  for(int i = 0; i < this.iOnlookerCount; i++)
                  {
                        terr = this.astOnlookerList[i].unpack(ref srcBuf, cutVer);
                        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                        {
                              return terr;
                        }
                  }

            }
            else
            {
                  // Reached only when cutVer is below 431, where iOnlookerCount has just been set
                  // to 0.
                  if (0 > this.iOnlookerCount)
                  {
                        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                  }
                  if (10 < this.iOnlookerCount)
                  {
                        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                  }
                  for(int i = 0; i < this.iOnlookerCount; i++)
                  {
                        terr = this.astOnlookerList[i].construct();
                        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                        {
                              return terr;
                        }
                  }
            }

            // Success is returned only when every present field was read without error.
            return terr;
      }
}
}


namespace protocol
{
/// <summary>
/// Carries one int32 reserve field. BASEVERSION and CURRVERSION are both 1, so every cutVer,
/// including 0 and anything larger, is clamped to 1 before use.
/// </summary>
public class CSRoomQuitReq : tsf4g_csharp_interface , IPackable, IUnpackable
{
      public Int32 iReserve;
      public CSRoomQuitReq ()
      {
      }
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      public TdrError.ErrorType construct()
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
      }
      /// <summary>
      /// Same wrapper contract as the other messages: buffer and usedSize change only when pack
      /// succeeds.
      /// </summary>
      public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int  usedSize, UInt32 cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                  buffer = destBuf.getBeginPtr();
                  usedSize = destBuf.getUsedSize();
            }

            return terr;
      }

      public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The whole message is this single int32; pack writes nothing else.
            terr = destBuf.writeInt32(this.iReserve);
            if (terr != TdrError.ErrorType.   TDR_NO_ERROR)
            {
                  return terr;
            }

            return terr;
      }

      /// <summary>
      /// usedSize is assigned whether or not the read succeeds.
      /// </summary>
      public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return terr;
      }

      public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reading the single field is the only step, so an error here leaves iReserve as it
            // was before the call.
            terr = srcBuf.readInt32(ref this.iReserve);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }

            return terr;
      }
}
}


namespace protocol
{
/// <summary>
/// Its layout matches CSRoomQuitReq field for field, so the bytes alone do not tell the two apart;
/// only the type chosen by the caller does.
/// </summary>
public class CSRoomQuitRep : tsf4g_csharp_interface , IPackable, IUnpackable
{
      public Int32 iReserve;
      public CSRoomQuitRep ()
      {
      }
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      public TdrError.ErrorType construct()
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
      }
      /// <summary>
      /// Returns INVALID_BUFFER_PARAMETER for a null or empty array, or for a size beyond the
      /// array's length; otherwise it packs into the first size bytes.
      /// </summary>
      public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int  usedSize, UInt32 cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                  buffer = destBuf.getBeginPtr();
                  usedSize = destBuf.getUsedSize();
            }

            return terr;
      }

      public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The single int32 is the entire message body.
            terr = destBuf.writeInt32(this.iReserve);
            if (terr != TdrError.ErrorType.   TDR_NO_ERROR)
            {
                  return terr;
            }

            return terr;
      }

      /// <summary>
      /// usedSize reflects bytes consumed even on an error return.
      /// </summary>
      public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return terr;
      }

      public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // One read and done; with both versions equal to 1, cutVer never changes what is read.
            terr = srcBuf.readInt32(ref this.iReserve);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }

            return terr;
      }
}
}


namespace protocol
{
/// <summary>
/// Two uint64 values in order: ullQuitplayer always, then ullRoomMaster only when cutVer is at
/// least 157.
/// </summary>
public class CSRoomQuitNotify : tsf4g_csharp_interface , IPackable, IUnpackable
{
      public UInt64 ullQuitplayer;
      public UInt64 ullRoomMaster;
      public CSRoomQuitNotify ()
      {
      }
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 157;
      /// <summary>
      /// Equal to CURRVERSION, so a default cutVer of 0 includes ullRoomMaster. For example, cutVer
      /// 100 writes only ullQuitplayer.
      /// </summary>
      public static readonly uint VERSION_ullRoomMaster = 157;
      public TdrError.ErrorType construct()
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
      }
      /// <summary>
      /// On success, buffer is reassigned and usedSize set; on any error, both are left untouched.
      /// </summary>
      public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int  usedSize, UInt32 cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                  buffer = destBuf.getBeginPtr();
                  usedSize = destBuf.getUsedSize();
            }

            return terr;
      }

      public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // ullQuitplayer is written first and unconditionally, so readers of any version find
            // it in the same place.
            terr = destBuf.writeUInt64(this.ullQuitplayer);
            if (terr != TdrError.ErrorType.   TDR_NO_ERROR)
            {
                  return terr;
            }

            // Because this is the last field, leaving it out for old versions only shortens the
            // message and moves nothing else.
            if (VERSION_ullRoomMaster <= cutVer)
            {
                  terr = destBuf.writeUInt64(this.ullRoomMaster);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }


            return terr;
      }

      /// <summary>
      /// usedSize is set even if reading fails partway.
      /// </summary>
      public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return terr;
      }

      public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readUInt64(ref this.ullQuitplayer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }

            if (VERSION_ullRoomMaster <= cutVer)
            {
                  terr = srcBuf.readUInt64(ref this.ullRoomMaster);
                  if (terr != TdrError.ErrorType.TDR_NO_ERROR)
                  {
                        return terr;
                  }
            }
            else
            {
                  // When cutVer predates the field, it is zeroed so a value from an earlier unpack
                  // into this instance does not carry over.
                  this.ullRoomMaster = 0ul;
            }


            return terr;
      }
}
}


namespace protocol
{
/// <summary>
/// Two int32 fields, iRoomType then iMapID, with no version-gated fields; every cutVer clamps to 1.
/// </summary>
public class CSRoomSetMapOptReq : tsf4g_csharp_interface , IPackable, IUnpackable
{
      public Int32 iRoomType;
      public Int32 iMapID;
      public CSRoomSetMapOptReq ()
      {
      }
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      public TdrError.ErrorType construct()
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
      }
      /// <summary>
      /// Packs through a TdrWriteBuf over the first size bytes; usedSize is updated only on
      /// success.
      /// </summary>
      public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int  usedSize, UInt32 cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                  buffer = destBuf.getBeginPtr();
                  usedSize = destBuf.getUsedSize();
            }

            return terr;
      }

      public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iRoomType precedes iMapID; unpack reads them in this same order.
            terr = destBuf.writeInt32(this.iRoomType);
            if (terr != TdrError.ErrorType.   TDR_NO_ERROR)
            {
                  return terr;
            }

            terr = destBuf.writeInt32(this.iMapID);
            if (terr != TdrError.ErrorType.   TDR_NO_ERROR)
            {
                  return terr;
            }

            return terr;
      }

      /// <summary>
      /// usedSize is assigned whatever the result.
      /// </summary>
      public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return terr;
      }

      public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Stops at the first failed read, so an error on iMapID leaves the new iRoomType
            // paired with the old iMapID.
            terr = srcBuf.readInt32(ref this.iRoomType);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }

            terr = srcBuf.readInt32(ref this.iMapID);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }

            return terr;
      }
}
}


namespace protocol
{
/// <summary>
/// Same two-field layout as CSRoomSetMapOptReq, so the bytes of the request and the response are
/// alike; the type is what distinguishes them.
/// </summary>
public class CSRoomSetMapOptRsp : tsf4g_csharp_interface , IPackable, IUnpackable
{
      public Int32 iRoomType;
      public Int32 iMapID;
      public CSRoomSetMapOptRsp ()
      {
      }
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      public TdrError.ErrorType construct()
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
      }
      /// <summary>
      /// Returns early on a bad array or size; otherwise it packs and, on success only, hands back
      /// buffer and usedSize.
      /// </summary>
      public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int  usedSize, UInt32 cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                  buffer = destBuf.getBeginPtr();
                  usedSize = destBuf.getUsedSize();
            }

            return terr;
      }

      public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Written in the same order the reader expects: room type first, then map id.
            terr = destBuf.writeInt32(this.iRoomType);
            if (terr != TdrError.ErrorType.   TDR_NO_ERROR)
            {
                  return terr;
            }

            terr = destBuf.writeInt32(this.iMapID);
            if (terr != TdrError.ErrorType.   TDR_NO_ERROR)
            {
                  return terr;
            }

            return terr;
      }

      /// <summary>
      /// usedSize is set after unpacking, even when an error is returned.
      /// </summary>
      public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return terr;
      }

      public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
      {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                  cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // A failure on the first read leaves both fields as they were; a failure on the second
            // leaves only iRoomType updated.
            terr = srcBuf.readInt32(ref this.iRoomType);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }

            terr = srcBuf.readInt32(ref this.iMapID);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                  return terr;
            }

            return terr;
      }
}
}
