// Stands in for the IIPS SDK's IIPSMobileDataMgrInterface: the data manager that hands out the downloader and raises its callbacks when polled.
namespace IIPSMobile
{
    public interface IIPSMobileDataMgrInterface
    {
        IIPSMobileDownloaderInterface GetDataDownloader(bool create);
        /// <summary>
        /// Raises the callbacks of work finished since the last poll, on the caller's thread.
        /// </summary>
        bool PollCallBack();
    }
}
