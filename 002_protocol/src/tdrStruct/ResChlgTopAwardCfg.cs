/*
 * Decodes a placement number followed by exactly five TopAwardItem entries from a TDR read buffer.
 * The constructor allocates the five items up front, and load fills them in place. It does this by
 * calling each item's own buffer-based load on the same read buffer, so the items take bytes one
 * after another after iPlace. Decoding stops at the first failed read, and later items keep their
 * old values.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResChlgTopAwardCfg
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public int iPlace;
        /// <summary>
        /// load reads into indexes 0 to 4, so this array must hold at least five non-null items.
        /// </summary>
        public TopAwardItem[] astItemList;
        public ResChlgTopAwardCfg()
        {
            astItemList = new TopAwardItem[5];
            for(int i=0;i<5;++i)
            {
                astItemList[i]=new TopAwardItem(); 
            }
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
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
                //构造结构体 成员 iPlace 的读取
                iRet = srcBuf.readInt32(ref iPlace);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                {       //构造结构体 成员 astItemList 的读取
                    // Each item receives the already clamped cutVer, so with both versions at 1
                    // every item loads at version 1.
                    for (int j = 0; j < 5; ++j)
                    {
                        iRet = astItemList[j].load(ref srcBuf, cutVer);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                             // This ends only the for loop. Nothing follows it inside the do
                             // block, so the error still reaches the return unchanged.
                             break;
                        }
                    }
                }
            } while (false);
            return iRet;
        }
    }
}
