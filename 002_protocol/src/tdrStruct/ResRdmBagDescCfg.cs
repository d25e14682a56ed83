/*
 * Decodes a random-bag description from a TDR read buffer: an ID, a type, a text limited to 512,
 * an item count, then five ResRdmBagDescCfgItem entries, in that order. The constructor allocates
 * five items, and load refills them in place. If the array has been replaced by a shorter one,
 * load first creates a new one. iItemCount is read but load does not use it, so five items are
 * read whatever the count says.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResRdmBagDescCfg
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public static readonly uint LENGTH_szDesc = 512;
        public int iID;
        public int iType;
        public string szDesc;
        /// <summary>
        /// Only stored. It does not control how many entries of astItems load reads.
        /// </summary>
        public int iItemCount;
        public ResRdmBagDescCfgItem[] astItems;
        public ResRdmBagDescCfg()
        {
            astItems = new ResRdmBagDescCfgItem[5];
            for(int i=0;i<5;++i)
            {
                astItems[i]=new ResRdmBagDescCfgItem(); 
            }
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Rejects a null or empty array, or a size beyond its end. usedSize is always written
        /// after the inner load runs.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null
                || buffer.GetLength(0) == 0
                || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // For example, a cutVer of 0 or 6 becomes 1, and that value is also passed to each
            // item's load.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            do
            {
                //构造结构体 成员 iID 的读取
                iRet = srcBuf.readInt32(ref iID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 iType 的读取
                iRet = srcBuf.readInt32(ref iType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                {       //构造结构体 成员 szDesc 的读取
                    // 512 matches LENGTH_szDesc but is written as a literal, so the two must be
                    // changed together.
                    int iLen = 512;
                    iRet = srcBuf.readFKString(ref szDesc, iLen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        break;
                    }
                }


                //构造结构体 成员 iItemCount 的读取
                iRet = srcBuf.readInt32(ref iItemCount);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                {       //构造结构体 成员 astItems 的读取
                    // If the array has fewer than five entries, for example three, a new five-item
                    // array is built so that indexes 0 to 4 exist. An array of five or more is
                    // reused, and entries after index 4 are left alone.
                    if (astItems.Length < 5)
                    {
                        astItems = new ResRdmBagDescCfgItem[5];
                        for (int j = 0; j < 5; ++j)
                        {
                            astItems[j] = new ResRdmBagDescCfgItem();
                        }
                    }
                    // Reads exactly five entries whatever iItemCount holds, so a count of 2 still
                    // takes five items from the buffer.
                    for (int j = 0; j < 5; ++j)
                    {
                        iRet = astItems[j].load(ref srcBuf, cutVer);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                             // Leaves only this for loop. It is the last step of the block, so the
                             // error goes straight to the return.
                             break;
                        }
                    }
                }
            } while (false);
            return iRet;
        }
    }
}
