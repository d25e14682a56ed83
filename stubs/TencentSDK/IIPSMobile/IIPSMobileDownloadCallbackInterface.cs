// Stands in for the IIPS SDK's IIPSMobileDownloadCallbackInterface: what the downloader reports for each task.
namespace IIPSMobile
{
    public interface IIPSMobileDownloadCallbackInterface
    {
        void OnDownloadError(uint taskId, uint errorCode);
        void OnDownloadSuccess(uint taskId);
        void OnDownloadProgress(uint taskId, DataDownloader.DownloadInfo info);
    }
}
