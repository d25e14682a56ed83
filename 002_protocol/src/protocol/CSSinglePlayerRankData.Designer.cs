namespace protocol {
using scg = global::System.Collections.Generic;
    public class CSSinglePlayerRankData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public ulong ullPlayerID;
        public uint dwPlayerScore;
        public byte[] szName;
        public byte[] szHeadImgUrl;
        public byte bPlatVip;
        public byte bGameVip;
        public sbyte chPlatLogin;
        public int iTitleId;
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)607;
        public static readonly uint VERSION_bPlatVip = (uint)65;
        public static readonly uint VERSION_bGameVip = (uint)65;
        public static readonly uint VERSION_chPlatLogin = (uint)506;
        public static readonly uint VERSION_iTitleId = (uint)607;
        public static readonly uint LENGTH_szName = (uint)32;
        public static readonly uint LENGTH_szHeadImgUrl = (uint)256;
        public CSSinglePlayerRankData () 
        {
              this.szName = new byte[32];
              this.szHeadImgUrl = new byte[256];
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
                terrno = destBuf.writeUInt64( this.ullPlayerID);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = destBuf.writeUInt32( this.dwPlayerScore);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                int szName_size_pos = destBuf.getUsedSize ();
                terrno = destBuf.reserve (4);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )
                {
                    break;
                }
                int szName_begin_pos = destBuf.getUsedSize ();
                {
                	int szName_actual_l  = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szName);
                	if (szName_actual_l >= LENGTH_szName) 
                	{
                		terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                		break;
                	}
                	terrno = destBuf.writeCString( this.szName, szName_actual_l);
                	if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )  {break;}
                	terrno = destBuf.writeUInt8((byte)0);
                	if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )  {break;}
                }
                int szName_cur_usedsize = destBuf.getUsedSize() - szName_begin_pos;
                terrno = destBuf.writeUInt32 ((uint)szName_cur_usedsize, szName_size_pos);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                int szHeadImgUrl_size_pos = destBuf.getUsedSize ();
                terrno = destBuf.reserve (4);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )
                {
                    break;
                }
                int szHeadImgUrl_begin_pos = destBuf.getUsedSize ();
                {
                	int szHeadImgUrl_actual_l  = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szHeadImgUrl);
                	if (szHeadImgUrl_actual_l >= LENGTH_szHeadImgUrl) 
                	{
                		terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                		break;
                	}
                	terrno = destBuf.writeCString( this.szHeadImgUrl, szHeadImgUrl_actual_l);
                	if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )  {break;}
                	terrno = destBuf.writeUInt8((byte)0);
                	if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )  {break;}
                }
                int szHeadImgUrl_cur_usedsize = destBuf.getUsedSize() - szHeadImgUrl_begin_pos;
                terrno = destBuf.writeUInt32 ((uint)szHeadImgUrl_cur_usedsize, szHeadImgUrl_size_pos);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                if( VERSION_bPlatVip <= cutVer)
                {
                    terrno = destBuf.writeUInt8( this.bPlatVip);
                    if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                        break;
                    }
                }
                if( VERSION_bGameVip <= cutVer)
                {
                    terrno = destBuf.writeUInt8( this.bGameVip);
                    if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                        break;
                    }
                }
                if( VERSION_chPlatLogin <= cutVer)
                {
                    terrno = destBuf.writeInt8( this.chPlatLogin);
                    if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                        break;
                    }
                }
                if( VERSION_iTitleId <= cutVer)
                {
                    terrno = destBuf.writeInt32( this.iTitleId);
                    if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                        break;
                    }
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
                terrno = srcBuf.readUInt64(ref this.ullPlayerID);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                terrno = srcBuf.readUInt32(ref this.dwPlayerScore);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                    break;
                }
                uint szName_size_count = (uint)0;
                terrno = srcBuf.readUInt32 (ref szName_size_count);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )
                {
                    break;
                }
                if ((int)szName_size_count > srcBuf.getLeftSize()) 
                {
                    terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                    break;
                }
                if( (int)szName_size_count > this.szName.Length ) 
                {
                    if (szName_size_count <= LENGTH_szName) 
                    {
                        this.szName = new byte[szName_size_count];
                    }
                    else
                    {
                        terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        break;
                    }
                }
                if( (uint)1 > szName_size_count )
                {
                    terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    break;
                }
                terrno = srcBuf.readCString( ref this.szName, (int)szName_size_count);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {break;}
                if (0 != this.szName[(int)szName_size_count - 1])
                {
                    terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    break;
                }
                {
                    int m_szName_actual_l  = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szName) + 1;
                    if (szName_size_count != m_szName_actual_l) 
                    {
                        terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                        break;
                    }
                }
                uint szHeadImgUrl_size_count = (uint)0;
                terrno = srcBuf.readUInt32 (ref szHeadImgUrl_size_count);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno )
                {
                    break;
                }
                if ((int)szHeadImgUrl_size_count > srcBuf.getLeftSize()) 
                {
                    terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                    break;
                }
                if( (int)szHeadImgUrl_size_count > this.szHeadImgUrl.Length ) 
                {
                    if (szHeadImgUrl_size_count <= LENGTH_szHeadImgUrl) 
                    {
                        this.szHeadImgUrl = new byte[szHeadImgUrl_size_count];
                    }
                    else
                    {
                        terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        break;
                    }
                }
                if( (uint)1 > szHeadImgUrl_size_count )
                {
                    terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    break;
                }
                terrno = srcBuf.readCString( ref this.szHeadImgUrl, (int)szHeadImgUrl_size_count);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {break;}
                if (0 != this.szHeadImgUrl[(int)szHeadImgUrl_size_count - 1])
                {
                    terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    break;
                }
                {
                    int m_szHeadImgUrl_actual_l  = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szHeadImgUrl) + 1;
                    if (szHeadImgUrl_size_count != m_szHeadImgUrl_actual_l) 
                    {
                        terrno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                        break;
                    }
                }
                if( VERSION_bPlatVip <= cutVer)
                {
                    terrno = srcBuf.readUInt8(ref this.bPlatVip);
                    if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                        break;
                    }
                }else
                {
                    this.bPlatVip = 0;
                }
                if( VERSION_bGameVip <= cutVer)
                {
                    terrno = srcBuf.readUInt8(ref this.bGameVip);
                    if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                        break;
                    }
                }else
                {
                    this.bGameVip = 0;
                }
                if( VERSION_chPlatLogin <= cutVer)
                {
                    terrno = srcBuf.readInt8(ref this.chPlatLogin);
                    if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                        break;
                    }
                }else
                {
                    this.chPlatLogin = 0;
                }
                if( VERSION_iTitleId <= cutVer)
                {
                    terrno = srcBuf.readInt32(ref this.iTitleId);
                    if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terrno ) {
                        break;
                    }
                }else
                {
                    this.iTitleId = 0;
                }
            } while (false);
            return terrno;
        }
    } // end of class CSSinglePlayerRankData
} // end of namespace protocol
