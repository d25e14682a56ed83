/*
 * Holds one of three alternative payloads, picked by a selector the caller passes in, and encodes
 * or decodes only that one through TDR write and read buffers. Selector 1 maps to a
 * RoleAchievement object and 2 to a OneAchievement object, both reached through select. Selector 3
 * maps to the plain iAchievementID integer, which is handled inline. construct, pack and unpack
 * each call select first and delegate to the sub-object, falling back to the integer case only
 * when select returns null. The selector itself is not written or read here, so the caller must
 * put it on the wire and pass the same value when decoding.
 */
namespace protocol
{
	using System;
	using tsf4g_tdr_csharp;
	
	public class AchievementRes
	{
		public AchievementRes ()
		{
		}
		
		/// <summary>
		/// Version range this type accepts; pack and unpack clamp the caller's cutVer into it
		/// before encoding.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		       public RoleAchievement stRoleAchievements;
		       public OneAchievement stOneAchievement;
		       public Int32 iAchievementID;

                /// <summary>
                /// Returns the sub-object for selector 1 or 2, creating it on first use so later
                /// calls reuse the same instance. Any other selector, including 3, returns null so
                /// the caller handles it itself.
                /// </summary>
                public tsf4g_csharp_interface select(long selector)
                {
                    switch(selector)
                    {
                        case 1:
                                    if (null == stRoleAchievements)
                                    {
                                        stRoleAchievements = new RoleAchievement();
                                    }
                            return stRoleAchievements;
                        case 2:
                                    if (null == stOneAchievement)
                                    {
                                        stOneAchievement = new OneAchievement();
                                    }
                            return stOneAchievement;
                        
                    }

                    return null;
                }

                /// <summary>
                /// Resets the chosen branch: for 1 or 2 it returns the sub-object's own construct
                /// result, for 3 it zeroes the ID, and for any other selector it changes nothing
                /// and reports no error.
                /// </summary>
                public TdrError.ErrorType construct(long selector)
                {
                    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

                    tsf4g_csharp_interface cui = select(selector);
                    if (cui != null)
                    {
                        return cui.construct();
                    }

                        switch (selector)
                        {
                            case 3:
          iAchievementID = 0;
                                break;
                            }

                    return iRet;

                }

                /// <summary>
                /// Byte-array entry point: rejects a null or empty buffer or a size larger than the
                /// array, then wraps the first size bytes in a write buffer. It hands back the
                /// buffer and the number of bytes written only if encoding succeeds.
                /// </summary>
                public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            if ((null == buffer) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            
            TdrError.ErrorType iRet = pack(selector, ref destBuf,cutVer);
            
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
        
            return iRet;
        }

        public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
        {
            // A cutVer of 0 or above CURRVERSION means the current version; for example cutVer 0
            // and cutVer 7 both become 1 here.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            tsf4g_csharp_interface cui = select(selector);
            if (cui != null)
            {
                return cui.pack(ref destBuf,cutVer);
            }
            
                        switch (selector)
                        {
                            // Selector 3 writes the ID as a 4-byte integer; selectors other than
                            // 1, 2 and 3 write nothing and still return no error.
                            case 3:

                    #region 基本变量赋值
iRet = destBuf.writeInt32(iAchievementID);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion
                                                                                   break;
                            }
                        
            
            return iRet;
           
        }

        //unpack协议
        public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            if ((null == buffer) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrReadBuf srcBuf=new TdrReadBuf(ref buffer, size);
            
            TdrError.ErrorType iRet = unpack(selector,ref srcBuf,cutVer);
        
            // Unlike pack, this sets usedSize even when decoding fails, reporting how far the read
            // got.
            usedSize = srcBuf.getUsedSize();
        
            return iRet;
        }

        public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf,uint cutVer)
        {
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            tsf4g_csharp_interface cui = select(selector);
            if (cui != null)
            {
                return cui.unpack(ref srcBuf,cutVer);
            }
            
                        switch (selector)
                        {
                            case 3:

                    #region 基本变量赋值
// Reads back the 4-byte ID written by the selector 3 branch of pack, so both sides must use the
// same selector.
iRet = srcBuf.readInt32(ref iAchievementID);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion
                                                                                   break;

                            }
                                       
            return iRet;
        }

	}
}
