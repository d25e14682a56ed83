/*
 * Defines the wire messages for submitting a player report and its reply, plus a list request that
 * carries one 64-bit id, and each one packs into or unpacks from a byte buffer. Every class
 * follows one pattern: a byte-array overload checks the buffer, wraps it in a TdrWriteBuf or
 * TdrReadBuf, and hands off to a buffer overload. That overload clamps the cut version, then
 * writes or reads the fields in a fixed order and stops at the first error. CSReportReq writes
 * bReportType just before its CSReportData union and passes that byte as the selector that picks
 * which report body is packed or unpacked, so both ends must keep that order. CSReportRes sends
 * its two trailing counters only when the cut version reaches their field version.
 */
using System;

using tsf4g_tdr_csharp;
using protocol;


#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.

namespace protocol {
        /// <summary>
        /// On the wire this is a signed count byte, then exactly chReasonNum reason bytes, then a
        /// 32-bit battle id, so its size is 1 + chReasonNum + 4 bytes; for example, three reasons
        /// pack to 8 bytes.
        /// </summary>
        public class CSReportPvp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
          public CSReportPvp() {
            // Allocates all six slots so pack can index up to any valid count; unpack later
            // replaces this array with one sized to the count it received.
            szReasonList = new byte[6];
          }

          /// <summary>
          /// BASEVERSION and CURRVERSION bound the cut version; both are 1 here, so any cutVer is
          /// clamped to 1 and no field depends on the version.
          /// </summary>
          public static readonly uint BASEVERSION = (uint)(1);
          public static readonly uint CURRVERSION = (uint)(1);

          /// <summary>
          /// Does nothing and reports success; CSReportData.construct reaches it through the shared
          /// interface.
          /// </summary>
          public TdrError.ErrorType construct() {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
          }

          /// <summary>
          /// Rejects a null or empty buffer, or a size larger than the buffer, and then packs into
          /// at most size bytes. buffer and usedSize are assigned only on success, so after an
          /// error usedSize keeps the caller's value.
          /// </summary>
          public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType _error = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == _error) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _error;
          }

          public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or one newer than CURRVERSION, selects the current layout; for
            // example, 0 or 5 both become 1 here.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
                
            // The count goes first because the reader needs it to know how many reason bytes
            // follow.
            _error = destBuf.writeInt8(chReasonNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            // chReasonNum is an sbyte and can hold -128 to 127, but only 0 through 6 pass these
            // two checks.
            if (0 > chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (6 < chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Stops a count larger than the array, which can happen once unpack has shrunk
            // szReasonList; for example, an array of length 2 with chReasonNum 3 returns an error
            // here instead of indexing past the end.
            if (szReasonList.Length < chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first chReasonNum entries are written, and slots beyond the count are never
            // sent.
            for (int i0=0; i0<chReasonNum; ++i0) {
                _error = destBuf.writeUInt8(szReasonList[i0]);
                if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                  return _error;
                }
            }


            _error = destBuf.writeInt32(iBattleId);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }



            return _error;

          }

          /// <summary>
          /// Reads from the first size bytes of buffer; unlike pack, usedSize is assigned whether
          /// or not unpacking succeeds.
          /// </summary>
          public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return _error;
          }

          /// <summary>
          /// Clamps cutVer the same way pack does, then reads the fields in the order pack writes
          /// them.
          /// </summary>
          public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            // chReasonNum is filled in place, so when the range checks below fail, the object
            // keeps the rejected count.
            _error = srcBuf.readInt8(ref chReasonNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }

            if (0 > chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (6 < chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Replaces the array with one of exactly chReasonNum bytes, so after reading two
            // reasons szReasonList.Length is 2, not 6. A count of 0 gives an empty array and reads
            // no reason bytes.
            szReasonList = new byte[chReasonNum];
            for (int i0=0; i0<chReasonNum; ++i0) {
              _error = srcBuf.readUInt8(ref szReasonList[i0]);
              if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
              }
            }

            // The battle id is read last; if reading it fails, the count and reasons read before
            // it stay assigned.
            _error = srcBuf.readInt32(ref iBattleId);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }



            return _error;

          }
          public sbyte chReasonNum; /*  要举报的类型数(0 ~ 6) */
          public byte[] szReasonList; /* [6] Must sort and unique  要举报的类型，每个类型占一位（按顺序 暴言 辱骂 广告 骚扰 诈骗 欺诈 作弊 恶意退出) 判定:1 不判定:0 iTargetId为挑战Id */
          public int iBattleId; /* vs战斗ID，防止作弊 */
        };

        /// <summary>
        /// Same layout and checks as CSReportPvp (count byte, chReasonNum reason bytes, 32-bit
        /// battle id), kept as a separate type so CSReportData can bind it to its own selector
        /// value.
        /// </summary>
        public class CSReportMultPve : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
          public CSReportMultPve() {
            szReasonList = new byte[6];
          }

          public static readonly uint BASEVERSION = (uint)(1);
          public static readonly uint CURRVERSION = (uint)(1);

          public TdrError.ErrorType construct() {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
          }

          /// <summary>
          /// Same buffer checks as the other wrappers; buffer and usedSize change only when packing
          /// succeeds.
          /// </summary>
          public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType _error = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == _error) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _error;
          }

          /// <summary>
          /// For example, a count of 0 packs to 5 bytes, the count byte plus the battle id, and a
          /// count of 6 packs to 11.
          /// </summary>
          public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
                
            // Sent before the reasons so the reader can size its array from it.
            _error = destBuf.writeInt8(chReasonNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            if (0 > chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (6 < chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Needed because szReasonList can be shorter than six after an unpack with a smaller
            // count.
            if (szReasonList.Length < chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i0=0; i0<chReasonNum; ++i0) {
                _error = destBuf.writeUInt8(szReasonList[i0]);
                if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                  return _error;
                }
            }


            _error = destBuf.writeInt32(iBattleId);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }



            return _error;

          }

          /// <summary>
          /// usedSize is set even when unpacking fails partway.
          /// </summary>
          public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return _error;
          }

          public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            _error = srcBuf.readInt8(ref chReasonNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }

            if (0 > chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (6 < chReasonNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The array ends up exactly as long as the received count, so a later pack with a
            // larger chReasonNum and no new array fails the length check.
            szReasonList = new byte[chReasonNum];
            for (int i0=0; i0<chReasonNum; ++i0) {
              _error = srcBuf.readUInt8(ref szReasonList[i0]);
              if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
              }
            }

            _error = srcBuf.readInt32(ref iBattleId);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }



            return _error;

          }
          public sbyte chReasonNum; /*  要举报的类型数(0 ~ 6) */
          public byte[] szReasonList; /* [6] Must sort and unique  要举报的类型，每个类型占一位（按顺序 暴言 辱骂 广告 骚扰 诈骗 欺诈 作弊) */
          public int iBattleId; /* pve战斗ID，防止作弊 */
        };

        /// <summary>
        /// A union with no tag of its own: the caller supplies the selector, and only the member it
        /// picks is packed or unpacked. It does not implement the packable interfaces, so it is
        /// driven through these selector-taking overloads, as CSReportReq does.
        /// </summary>
        public class CSReportData {
          public CSReportData() {
          }

          public static readonly uint BASEVERSION = (uint)(1);
          /// <summary>
          /// pack and unpack clamp cutVer to 508 and forward it, and each member clamps it again to
          /// its own CURRVERSION; for example, 508 becomes 1 inside CSReportPvp.
          /// </summary>
          public static readonly uint CURRVERSION = (uint)(508);

          /// <summary>
          /// Maps selector 1, 2 and 3 to the chat, PvP and multi-PvE members, creating each on
          /// first use so later calls return the same instance. Any other selector, such as 0 or 4,
          /// returns null. Subtracting 1 turns the accepted range into cases 0 to 2.
          /// </summary>
          public tsf4g_csharp_interface select(long selector) {
            long tag = (long)selector;
    
                            if ((tag >= 1L) && (tag <= 3L)) {
                    switch(tag - 1L) {

                        case 0:
                            if (null == stReportChat) {
                                stReportChat = new CSReportChat();
                            }
                            return stReportChat;

                        case 1:
                            if (null == stReportPvp) {
                                stReportPvp = new CSReportPvp();
                            }
                            return stReportPvp;

                        case 2:
                            if (null == stReportMultPve) {
                                stReportMultPve = new CSReportMultPve();
                            }
                            return stReportMultPve;

                    }
                }
            
            return null;
          }

          /// <summary>
          /// Constructs only the selected member, which select may allocate as a side effect; an
          /// unknown selector constructs nothing and returns success.
          /// </summary>
          public TdrError.ErrorType construct(long selector) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface summaryObj = select(selector);
            if (null != summaryObj)
              return summaryObj.construct();

            return _error;
          }

          /// <summary>
          /// Same checks and output rules as the single-object pack wrappers, with the selector
          /// supplied by the caller.
          /// </summary>
          public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType _error = pack(selector, ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == _error) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _error;
          }

          /// <summary>
          /// When the selector matches no member, this returns TDR_NO_ERROR without writing, so an
          /// unknown type adds zero bytes.
          /// </summary>
          public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer) {
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
                
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface targetObj = select(selector);
            if (null != targetObj)
              return targetObj.pack(ref destBuf, cutVer);

            return _error;
          }

          public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType _error = unpack(selector, ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return _error;
          }

          /// <summary>
          /// Likewise reads nothing for an unknown selector and returns success; because pack also
          /// writes nothing then, both sides stay aligned as long as they use the same selector.
          /// </summary>
          public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer) {
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface targetObj = select(selector);
            if (null != targetObj)
              return targetObj.unpack(ref srcBuf, cutVer);

            return _error;
          }
          /// <summary>
          /// Set only through select with selector 1, and null until then.
          /// </summary>
          public CSReportChat stReportChat; /* case REPORT_REASON_CHAT_WORLD */
          /// <summary>
          /// Set only through select with selector 2, and null until then.
          /// </summary>
          public CSReportPvp stReportPvp; /* case REPORT_REASON_BATTLE_PVP */
          /// <summary>
          /// Set only through select with selector 3, and null until then.
          /// </summary>
          public CSReportMultPve stReportMultPve; /* case REPORT_REASON_BATTLE_MULT_PVE */
        };

        /// <summary>
        /// Wire order: 64-bit reported id, 4-byte length, description bytes ending in a zero, type
        /// byte, then the union body chosen by that byte. For example, description "ab" with type 2
        /// gives 8 + 4 + 3 + 1 bytes followed by CSReportPvp's bytes.
        /// </summary>
        public class CSReportReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
          public CSReportReq() {
            // Allocates the full description capacity, and creates stReportData so pack and unpack
            // can always call into it.
            szReportDescription = new byte[400];
            stReportData = new CSReportData();
          }

          public static readonly uint BASEVERSION = (uint)(1);
          public static readonly uint CURRVERSION = (uint)(508);
          /// <summary>
          /// Caps the stored description length including its terminator; unpack grows the array
          /// only up to this size.
          /// </summary>
          public static readonly uint LENGTH_szReportDescription = (uint)(400);

          public TdrError.ErrorType construct() {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
          }

          public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType _error = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == _error) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _error;
          }

          public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
                
            _error = destBuf.writeUInt64(ullReportedId);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            // Saves the offset of a 4-byte length slot, reserves it, and records where the string
            // starts. After the text and terminator are written, the length is the difference
            // between positions and is written back at the saved offset.
            int stReportDescriptionSizeInfoPos1 = destBuf.getUsedSize();
            _error = destBuf.reserve(sizeof(UInt32));
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }
            int stReportDescriptionSizePos1 = destBuf.getUsedSize();
            // With cstrlen_1 as the text length, 400 or more is rejected. The longest text that
            // packs is 399 bytes, which with its terminator fits LENGTH_szReportDescription
            // exactly.
            int cstrlen_1 = TdrTypeUtil.cstrlen(szReportDescription);
            if (cstrlen_1 >= 400) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            _error = destBuf.writeCString(szReportDescription, cstrlen_1);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }
            // The terminator is written separately, so the stored length is the text length plus
            // one; for example, a 10-byte text stores 11.
            _error = destBuf.writeUInt8((byte)(0));
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }
            // Measured from just after the length slot, so the four prefix bytes are not counted.
            uint stReportDescriptionSize1 = (uint)(destBuf.getUsedSize() - stReportDescriptionSizePos1);
            _error = destBuf.writeUInt32(stReportDescriptionSize1, stReportDescriptionSizeInfoPos1);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }




            // Written just before the union and reused as its selector; unpack reads it in the
            // same position to choose the body, so moving either write breaks decoding.
            _error = destBuf.writeUInt8(bReportType);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }


            // An unknown bReportType adds no body bytes, so the message ends after the type byte.
            _error = stReportData.pack((Int64)bReportType, ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }



            return _error;

          }

          /// <summary>
          /// usedSize is set even when unpacking fails.
          /// </summary>
          public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return _error;
          }

          /// <summary>
          /// Reads in pack's order and checks the description's length and terminator before the
          /// type and body.
          /// </summary>
          public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            _error = srcBuf.readUInt64(ref ullReportedId);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }

            // The length prefix is compared with the bytes left in srcBuf before any allocation,
            // so an oversized length fails with a short-buffer error.
            UInt32 stReportDescriptionSize2 = 0;
            _error = srcBuf.readUInt32(ref stReportDescriptionSize2);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }
            if (stReportDescriptionSize2 > srcBuf.getLeftSize()) {
              return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // Grows the array only when the stored length exceeds it and is at most 400. A shorter
            // length reuses the existing array, leaving bytes past the read length as they were.
            if (stReportDescriptionSize2 > szReportDescription.GetLength(0)) {
              if (stReportDescriptionSize2 <= LENGTH_szReportDescription) {
                szReportDescription = new byte[stReportDescriptionSize2];
              } else {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
              }
            }
            // A length of 0 is rejected because every packed string carries at least its
            // terminator.
            if (1 > stReportDescriptionSize2) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            _error = srcBuf.readCString(ref szReportDescription, (int)stReportDescriptionSize2);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }
            // The last byte read must be zero, and cstrlen plus one must equal the stored length,
            // so a zero inside the text fails. For example, length 5 holding "ab\0c\0" gives 3,
            // which does not match.
            if (szReportDescription[stReportDescriptionSize2 - 1] != 0) {
              return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            int cstrlen_2 = TdrTypeUtil.cstrlen(szReportDescription) + 1;
            if (stReportDescriptionSize2 != cstrlen_2) {
              return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }




            // Read before the union because it is the selector passed below; the union carries no
            // tag of its own.
            _error = srcBuf.readUInt8(ref bReportType);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }


            // Unknown types consume no further bytes and return success.
            _error = stReportData.unpack((Int64)bReportType, ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }



            return _error;

          }
          public ulong ullReportedId; /* 被举报玩家ID,可能是悟空也可能是玩家角色 */
          public byte[] szReportDescription; /* [400] Variable 用户输入的举报信息描述  不包括提交数据 */
          /// <summary>
          /// Passed as the CSReportData selector: 1, 2 and 3 pick the chat, PvP and multi-PvE
          /// bodies, and any other value carries no body.
          /// </summary>
          public byte bReportType; /* 举报的类型 */
          public CSReportData stReportData; /* union 根据类型来判断是哪个结构体是有效的 */
        };

        /// <summary>
        /// Wire order: 32-bit iEno, 64-bit reported id, type byte, then two 32-bit counters that
        /// appear only when cutVer is at least 388.
        /// </summary>
        public class CSReportRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
          public CSReportRes() {
          }

          public static readonly uint BASEVERSION = (uint)(1);
          /// <summary>
          /// Both counters are tagged 388, equal to CURRVERSION, so a cutVer of 0 includes them and
          /// 1 to 387 leaves them out; for example, cutVer 100 packs 13 bytes and 388 packs 21.
          /// </summary>
          public static readonly uint CURRVERSION = (uint)(388);
          public static readonly uint VERSION_iTodayReportTimes = (uint)(388);
          public static readonly uint VERSION_iDailyReportMaxTimes = (uint)(388);

          public TdrError.ErrorType construct() {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
          }

          /// <summary>
          /// buffer and usedSize are assigned only on success.
          /// </summary>
          public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType _error = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == _error) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _error;
          }

          public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
                
            _error = destBuf.writeInt32(iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }



            _error = destBuf.writeUInt64(ullReportedId);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }


            _error = destBuf.writeUInt8(bReportType);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }




            // Each counter is written only when cutVer reaches its version, so the reader must
            // unpack with the same cutVer to consume the same bytes.
            if (VERSION_iTodayReportTimes <= cutVer) {
              
              _error = destBuf.writeInt32(iTodayReportTimes);
              if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                  return _error;
              }


            }


            if (VERSION_iDailyReportMaxTimes <= cutVer) {
              
              _error = destBuf.writeInt32(iDailyReportMaxTimes);
              if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                  return _error;
              }


            }



            return _error;

          }

          /// <summary>
          /// usedSize is set whether or not unpacking succeeds.
          /// </summary>
          public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return _error;
          }

          public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            _error = srcBuf.readInt32(ref iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }



            _error = srcBuf.readUInt64(ref ullReportedId);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }


            _error = srcBuf.readUInt8(ref bReportType);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }




            // When cutVer is older, the counter is not read and is reset to 0 rather than keeping
            // an earlier value.
            if (VERSION_iTodayReportTimes <= cutVer) {
              
              _error = srcBuf.readInt32(ref iTodayReportTimes);
              if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                  return _error;
              }


            } else {
              iTodayReportTimes = 0;
            }


            // Reset to 0 on the same condition, so both counters are 0 under an older layout.
            if (VERSION_iDailyReportMaxTimes <= cutVer) {
              
              _error = srcBuf.readInt32(ref iDailyReportMaxTimes);
              if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                  return _error;
              }


            } else {
              iDailyReportMaxTimes = 0;
            }



            return _error;

          }
          public int iEno;
          public ulong ullReportedId;
          public byte bReportType;
          public int iTodayReportTimes;
          public int iDailyReportMaxTimes;
        };

        /// <summary>
        /// Carries only ullRoundID, so it packs to 8 bytes; both versions are 1, so cutVer only
        /// passes the clamp.
        /// </summary>
        public class CSMttGetListReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
          public CSMttGetListReq() {
          }

          public static readonly uint BASEVERSION = (uint)(1);
          public static readonly uint CURRVERSION = (uint)(1);

          public TdrError.ErrorType construct() {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
          }

          /// <summary>
          /// Same buffer checks as the other wrappers; usedSize becomes 8 on success.
          /// </summary>
          public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType _error = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == _error) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _error;
          }

          public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
                
            // This 8-byte id is the entire message.
            _error = destBuf.writeUInt64(ullRoundID);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }



            return _error;

          }

          /// <summary>
          /// usedSize is set whether or not the read succeeds.
          /// </summary>
          public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
              return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return _error;
          }

          public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            // Reads the same 8 bytes that pack writes.
            _error = srcBuf.readUInt64(ref ullRoundID);
            if (TdrError.ErrorType.TDR_NO_ERROR != _error) {
              return _error;
            }



            return _error;

          }
          public ulong ullRoundID; /* 场次号 */
        };

}
