/*
 * Reports fixed library metadata through static getters, each returning a hard-coded constant; the
 * constructor does nothing, so no instance is needed.
 */
namespace tdrStruct
{

    public class MetaLib
    {
         public MetaLib()
         {
         }

         //库版本
         public static int getVersion()
         {
             return 1;
         }

         public static string getName()
         {
             return "tdrStruct";
         }

         public static string getMd5Sum()
         {
             // Returned as a literal; nothing here computes it at run time.
             return "efdf18a7e3f1c58b2b79f0484d69da96";
         }

        //tdr库版本
         public static string getTdrVersion()
         {
             return "2.7.1, build at 20140826";
         }

    };
};
