namespace protocol {
using scg = global::System.Collections.Generic;
    public class CSPlayerRankTopReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public byte bIsWorldTopList;
        public int iRankType;
        public int iStartIdx;
        public int iNum;
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public CSPlayerRankTopReq () 
        {
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terrno;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) 
        {
            if( (null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)) ) 
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf dest_buf = new tsf4g_tdr_csharp.TdrWriteBuf( ref buffer, size );
            tsf4g_tdr_csharp.TdrError.ErrorType terrno = pack( ref dest_buf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terrno) 
            {
                buffer = dest_buf.getBeginPtr ();
                usedSize = dest_buf.getUsedSize ();
            }	
            return terrno;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if( cutVer == 0 || cutVer > CURRVERSION ) {
                cutVer = CURRVERSION;
            }
            if( cutVer < BASEVERSION )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do {
                terrno = destBuf.writeUInt8( this.bIsWorldTopList);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = destBuf.writeInt32( this.iRankType);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = destBuf.writeInt32( this.iStartIdx);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = destBuf.writeInt32( this.iNum);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
            } while (false);
            return terrno;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( (null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)) ) 
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf src_buf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
            tsf4g_tdr_csharp.TdrError.ErrorType terrno = unpack( ref src_buf, cutVer );
            usedSize = src_buf.getUsedSize ();
            return terrno;
        } 
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if( cutVer == 0 || cutVer > CURRVERSION ) {
                cutVer = CURRVERSION;
            }
            if( cutVer < BASEVERSION )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do {
                terrno = srcBuf.readUInt8(ref this.bIsWorldTopList);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = srcBuf.readInt32(ref this.iRankType);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = srcBuf.readInt32(ref this.iStartIdx);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = srcBuf.readInt32(ref this.iNum);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
            } while (false);
            return terrno;
        }
    } // end of class CSPlayerRankTopReq
} // end of namespace protocol
