/*
 * Decodes an integer ID followed by ten fixed-length arrays of ten 32-bit integers each, one array
 * per named category. The constructor allocates every array at length 10, and the reader-based
 * load writes into those arrays in place through element references, so it depends on each one
 * existing with at least ten slots. The byte-array load validates the input, wraps it in a
 * TdrReadBuf and delegates to the reader-based load. Decoding proceeds array by array in
 * declaration order and stops at the first failed read.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResRandomSoldierTypeSet : tsf4g_csharp_interface
    {
        public int iID;
        public int[] Infantry;
        public int[] Grenade;
        public int[] Assult;
        public int[] Cure;
        public int[] Sniper;
        public int[] RPGSniper;
        public int[] Shotgun;
        public int[] GrenadeShotgun;
        public int[] ExplosionDog;
        public int[] Enginner;
        public ResRandomSoldierTypeSet()
        {
            // Each array is sized 10 because load reads exactly ten values into each one and
            // neither allocates nor resizes.
            Infantry = new int[10];
            Grenade = new int[10];
            Assult = new int[10];
            Cure = new int[10];
            Sniper = new int[10];
            RPGSniper = new int[10];
            Shotgun = new int[10];
            GrenadeShotgun = new int[10];
            ExplosionDog = new int[10];
            Enginner = new int[10];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Allocates nothing; the arrays come only from the constructor.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;















            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size larger than the array, fails before any array is
            // touched.
            if (null == buffer || size > buffer.GetLength(0) || 0 == buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            }

            TdrReadBuf hsb = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType Ret = load(ref hsb, cutVer);
            // usedSize is copied from the reader even when Ret reports an error.
            usedSize = hsb.getUsedSize();
            return Ret;

        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            uint i;
            // A cutVer of 0 or anything above 1 is clamped to 1 before the base check.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The total payload is 1 + 10 × 10 = 101 integers, or 404 bytes, read in the order of
            // the field declarations.
            iRet = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }

            // Each loop reads slots 0 to 9 in order. A failure at Grenade[4] returns with Infantry
            // full, Grenade[0] to Grenade[3] overwritten and the later arrays untouched.
            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref Infantry[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }

            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref Grenade[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }

            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref Assult[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }

            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref Cure[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }

            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref Sniper[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }

            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref RPGSniper[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }

            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref Shotgun[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }

            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref GrenadeShotgun[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }

            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref ExplosionDog[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }

            // Enginner is read last. Adding a category means allocating its array in the
            // constructor and adding a matching loop at its position in the stream.
            for (i = 0; i < 10; i++)
            {

                iRet = srcBuf.readInt32(ref Enginner[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }


            return iRet;
        }


    };

}
