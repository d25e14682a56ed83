// Stands in for the IIPS SDK's IIPSMobileVersionMgrInterface: the version manager the game drives once a frame.
namespace IIPSMobile
{
    public interface IIPSMobileVersionMgrInterface
    {
        void MgrCheckAppUpdate();
        void MgrSetNextStage(bool goOn);
        void MgrPoll();
        void MgrUnitVersionManager();
    }
}
