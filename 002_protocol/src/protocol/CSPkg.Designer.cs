namespace protocol {
using scg = global::System.Collections.Generic;
    public class CSHeartBeatReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public uint dwClientTime;
        public uint dwClientSvrTime;
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public CSHeartBeatReq () 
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
                terrno = destBuf.writeUInt32( this.dwClientTime);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = destBuf.writeUInt32( this.dwClientSvrTime);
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
                terrno = srcBuf.readUInt32(ref this.dwClientTime);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = srcBuf.readUInt32(ref this.dwClientSvrTime);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
            } while (false);
            return terrno;
        }
    } // end of class CSHeartBeatReq
    public class CSHeartBeatRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public uint dwClientTime;
        public uint dwSvrTime;
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public CSHeartBeatRes () 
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
                terrno = destBuf.writeUInt32( this.dwClientTime);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = destBuf.writeUInt32( this.dwSvrTime);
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
                terrno = srcBuf.readUInt32(ref this.dwClientTime);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = srcBuf.readUInt32(ref this.dwSvrTime);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
            } while (false);
            return terrno;
        }
    } // end of class CSHeartBeatRes
    public class CSQQVipRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public sbyte chIsVip;
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public CSQQVipRes () 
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
                terrno = destBuf.writeInt8( this.chIsVip);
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
                terrno = srcBuf.readInt8(ref this.chIsVip);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
            } while (false);
            return terrno;
        }
    } // end of class CSQQVipRes
    public class CSSysMsgS : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public sbyte chType;
        public byte[] szContent;
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public static readonly uint LENGTH_szContent = (uint)1500;
        public CSSysMsgS () 
        {
              this.szContent = new byte[1500];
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
                terrno = destBuf.writeInt8( this.chType);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                int szContent_size_pos = destBuf.getUsedSize ();
                terrno = destBuf.reserve (4);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )
                {
                    break;
                }
                int szContent_begin_pos = destBuf.getUsedSize ();
                {
                	int szContent_actual_l  = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szContent);
                	if (szContent_actual_l >= LENGTH_szContent) 
                	{
                		terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                		break;
                	}
                	terrno = destBuf.writeCString( this.szContent, szContent_actual_l);
                	if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )  {break;}
                	terrno = destBuf.writeUInt8((byte)0);
                	if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )  {break;}
                }
                int szContent_cur_usedsize = destBuf.getUsedSize() - szContent_begin_pos;
                terrno = destBuf.writeUInt32 ((uint)szContent_cur_usedsize, szContent_size_pos);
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
                terrno = srcBuf.readInt8(ref this.chType);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                uint szContent_size_count = (uint)0;
                terrno = srcBuf.readUInt32 (ref szContent_size_count);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )
                {
                    break;
                }
                if ((int)szContent_size_count > srcBuf.getLeftSize()) 
                {
                    terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                    break;
                }
                if( (int)szContent_size_count > this.szContent.Length ) 
                {
                    if (szContent_size_count <= LENGTH_szContent) 
                    {
                        this.szContent = new byte[szContent_size_count];
                    }
                    else
                    {
                        terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        break;
                    }
                }
                if( (uint)1 > szContent_size_count )
                {
                    terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    break;
                }
                terrno = srcBuf.readCString( ref this.szContent, (int)szContent_size_count);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {break;}
                if (0 != this.szContent[(int)szContent_size_count - 1])
                {
                    terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    break;
                }
                {
                    int m_szContent_actual_l  = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szContent) + 1;
                    if (szContent_size_count != m_szContent_actual_l) 
                    {
                        terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                        break;
                    }
                }
            } while (false);
            return terrno;
        }
    } // end of class CSSysMsgS
} // end of namespace protocol
