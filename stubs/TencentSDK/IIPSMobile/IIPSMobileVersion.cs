// Stands in for the IIPS SDK's IIPSMobileVersion: makes the version manager. No version server is reached, so the check finds the installed version current and the update ends without downloading.
namespace IIPSMobile
{
    public class IIPSMobileVersion
    {
        private VersionMgr mgr;

        /// <summary>
        /// Null when there is no callback or no config.
        /// </summary>
        public IIPSMobileVersionMgrInterface CreateVersionMgr(IIPSMobileVersionCallBackInterface callback, string config)
        {
            if (callback == null || string.IsNullOrEmpty(config))
            {
                return null;
            }
            mgr = new VersionMgr(callback);
            return mgr;
        }

        public void DeleteVersionMgr()
        {
            if (mgr != null)
            {
                mgr.MgrUnitVersionManager();
                mgr = null;
            }
        }

        private class VersionMgr : IIPSMobileVersionMgrInterface
        {
            private IIPSMobileVersionCallBackInterface callback;
            private bool checkPending;
            private bool finishPending;

            public VersionMgr(IIPSMobileVersionCallBackInterface callback)
            {
                this.callback = callback;
            }

            public void MgrCheckAppUpdate()
            {
                checkPending = callback != null;
            }

            public void MgrSetNextStage(bool goOn)
            {
                finishPending = goOn && callback != null;
            }

            /// <summary>
            /// Reports the check's result and, once told to go on, the end of the update.
            /// </summary>
            public void MgrPoll()
            {
                if (checkPending)
                {
                    checkPending = false;
                    callback.OnGetNewVersionInfo(new IIPSMobileVersionCallBack.VERSIONINFO());
                }
                else if (finishPending)
                {
                    finishPending = false;
                    callback.OnSuccess();
                }
            }

            public void MgrUnitVersionManager()
            {
                callback = null;
                checkPending = false;
                finishPending = false;
            }
        }
    }
}
