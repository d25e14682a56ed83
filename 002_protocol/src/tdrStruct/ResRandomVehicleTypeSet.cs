/*
 * Decodes an ID and four fixed arrays of ten 32-bit integers (Heilicopter, Truck, Tank,
 * ArmoredCar) from a TDR read buffer, 41 integers in all, read in that order. The constructor
 * sizes each array to ten, and load writes into those arrays element by element. The first failed
 * read ends decoding. The first three array loops return straight from load, while the last one
 * breaks out of its loop, and both routes hand the caller the same error.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResRandomVehicleTypeSet
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public int iID;
        /// <summary>
        /// load writes indexes 0 to 9 of this array and the three arrays after it, so each must
        /// hold at least ten elements.
        /// </summary>
        public int[] Heilicopter;
        public int[] Truck;
        public int[] Tank;
        public int[] ArmoredCar;
        public ResRandomVehicleTypeSet()
        {
            Heilicopter = new int[10];
            Truck = new int[10];
            Tank = new int[10];
            ArmoredCar = new int[10];
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Rejects a null or empty array, or a size past its end. usedSize is set even when
        /// decoding stops early.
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

            // Both constants are 1, so a cutVer of 0 or 5 is reset to 1.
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


                {       //构造结构体 成员 Heilicopter 的读取
                    // Example: if the buffer runs out at Heilicopter[3], elements 0 to 2 hold the
                    // new values, and element 3 onward plus the other three arrays keep their old
                    // values.
                    for (int j = 0; j < 10; ++j)
                    {
                        iRet = srcBuf.readInt32(ref Heilicopter[j]);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                             // A return is needed here because a break would leave only this for
                             // loop, and the Truck loop would go on reading.
                             return iRet;
                        }
                    }
                }


                {       //构造结构体 成员 Truck 的读取
                    for (int j = 0; j < 10; ++j)
                    {
                        iRet = srcBuf.readInt32(ref Truck[j]);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                             // Returns for the same reason, so that Tank and ArmoredCar are not
                             // read after a failure.
                             return iRet;
                        }
                    }
                }


                {       //构造结构体 成员 Tank 的读取
                    for (int j = 0; j < 10; ++j)
                    {
                        iRet = srcBuf.readInt32(ref Tank[j]);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                             return iRet;
                        }
                    }
                }


                {       //构造结构体 成员 ArmoredCar 的读取
                    for (int j = 0; j < 10; ++j)
                    {
                        iRet = srcBuf.readInt32(ref ArmoredCar[j]);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                             // A break is enough here, since nothing follows the ArmoredCar loop
                             // inside the do block.
                             break;
                        }
                    }
                }
            } while (false);
            return iRet;
        }
    }
}
