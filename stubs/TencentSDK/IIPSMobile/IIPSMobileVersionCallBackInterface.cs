// Stands in for the IIPS SDK's IIPSMobileVersionCallBackInterface: what the version manager reports to the game.
namespace IIPSMobile
{
    public interface IIPSMobileVersionCallBackInterface
    {
        /// <summary>
        /// The version check has finished; the manager waits for MgrSetNextStage to go on.
        /// </summary>
        byte OnGetNewVersionInfo(IIPSMobileVersionCallBack.VERSIONINFO newVersionInfo);
        void OnSuccess();
    }
}
