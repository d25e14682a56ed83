// Stands in for the IIPS SDK's IIPSMobileDataManager: keeps one DataDownloader and passes its finished work to the callbacks when polled.
namespace IIPSMobile
{
    public class IIPSMobileDataManager : IIPSMobileDataMgrInterface
    {
        private string config;
        private DataDownloader downloader;

        /// <summary>
        /// Takes the manager's JSON config (the first configLength bytes); false when there is none.
        /// </summary>
        public bool Init(uint configLength, byte[] configData)
        {
            if (configData == null || configLength == 0 || configLength > configData.Length)
            {
                return false;
            }
            config = System.Text.Encoding.UTF8.GetString(configData, 0, (int)configLength);
            return true;
        }

        public IIPSMobileDownloaderInterface GetDataDownloader(bool create)
        {
            if (downloader == null && create && config != null)
            {
                downloader = new DataDownloader();
            }
            return downloader;
        }

        public bool PollCallBack()
        {
            if (downloader == null)
            {
                return false;
            }
            downloader.Poll();
            return true;
        }
    }
}
