/*
 * Chooses between two one-byte fields by selector, packing or unpacking only the field the
 * caller's selector picks. The selector is not written to the data, so the caller must pass unpack
 * the same selector that was used to pack. select returns null for every selector, so each method
 * falls through to explicit comparisons: 0 chooses bIsAgreeAddFriReq and 1 chooses
 * bIsAgreeAddFriRes. Any other value touches no field and still reports success.
 */
using tsf4g_tdr_csharp;

                                           
    namespace protocol {
        public class OflnEvtHandleData {
            ///<summary>
            ///BASEVERSION : 1
            ///CURRVERSION : 1
            ///</summary>
            public byte bIsAgreeAddFriReq;
            public byte bIsAgreeAddFriRes;

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Returns null for every selector, so no method in this class delegates to a nested
        /// object.
        /// </summary>
        public tsf4g_csharp_interface select(long selector) {
                  return null;
              }
        /// <summary>
        /// Zeroes only the field the selector names; for selector 1, bIsAgreeAddFriReq keeps
        /// whatever it held.
        /// </summary>
        public TdrError.ErrorType construct(long selector) {
                        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

                        tsf4g_csharp_interface s = select(selector);
                        if (s != null) {
                          return s.construct();
                        }

                        if (selector == 0)
                        {
                            
                            this.bIsAgreeAddFriReq = (byte)0;
                        }
                        else if (selector == 1)
                        {
                            
                            this.bIsAgreeAddFriRes = (byte)0;
                        }
                        return iRet;
                    }
        /// <summary>
        /// Makes the same array checks as the other records; buffer and usedSize are assigned only
        /// when the stream pack succeeds.
        /// </summary>
        public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			    	{
					    if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
					    {
						    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
					    }
				    
					    tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);	
				    
					    TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
					    if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
					    {
						    buffer = destBuf.getBeginPtr();
						    usedSize = destBuf.getUsedSize();
					    }
					    return iRet;
				    }
        public TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            // The version is clamped and checked before the selector is looked at, so a rejected
            // version fails for every selector.
            if (cutVer == 0 || OflnEvtHandleData.CURRVERSION < cutVer)
            {
                cutVer = OflnEvtHandleData.CURRVERSION;
            }
            if (OflnEvtHandleData.BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

        
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface s = select(selector);
            if (s != null) {
              return s.pack(ref destBuf, cutVer);
            }

                // Exactly one byte goes to the writer for selector 0 or 1. For selector 2, say,
                // nothing is written and TDR_NO_ERROR is returned.
                if(selector == 0)
                {
                    iRet = destBuf.writeUInt8(this.bIsAgreeAddFriReq);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
                else if(selector == 1)
                { 
                    iRet = destBuf.writeUInt8(this.bIsAgreeAddFriRes);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            return iRet;
        }

			    /// <summary>
			    /// usedSize comes from the reader even on failure. For an unknown selector, this
			    /// method does not advance the reader.
			    /// </summary>
			    public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			    {

                    if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				    {
					    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				    }
			    
				    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);	
			    
				    TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);
				    usedSize = srcBuf.getUsedSize();
				    return iRet;
			    }
			    
        public TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0 || OflnEvtHandleData.CURRVERSION < cutVer) {
                cutVer = OflnEvtHandleData.CURRVERSION;
            }
            if (OflnEvtHandleData.BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

			     
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface s = select(selector);
            if (s != null) {
              return s.unpack(ref srcBuf, cutVer);
            }

                // Fills only the chosen field from the data; the other byte field keeps its prior
                // value.
                if(selector == 0)
                {
                    iRet = srcBuf.readUInt8(ref this.bIsAgreeAddFriReq);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
                else if(selector == 1)
                { 
                    iRet = srcBuf.readUInt8(ref this.bIsAgreeAddFriRes);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            return iRet;
        }
    } 
}
