// Stands in for the IIPS SDK's IIPSMobileVersionCallBack: the types the version manager hands to its callback.
namespace IIPSMobile
{
    public class IIPSMobileVersionCallBack
    {
        /// <summary>
        /// Stage of an update, as reported with progress and errors.
        /// </summary>
        public enum VERSIONSTAGE
        {
        }

        /// <summary>
        /// What the version check found.
        /// </summary>
        public class VERSIONINFO
        {
        }
    }
}
