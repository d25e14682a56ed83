// Stands in for the IIPS SDK's IIPSMobileDownloaderInterface: fetches a url into a local file.
namespace IIPSMobile
{
    public interface IIPSMobileDownloaderInterface
    {
        bool Init(IIPSMobileDownloadCallbackInterface callback);
        bool DownloadLocalData(string url, string targetPath, int priority, ref uint taskId, bool overwrite);
    }
}
