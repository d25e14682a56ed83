namespace protocol
{
    /// <summary>
    /// Codes run downward from -131001.
    /// </summary>
    public enum PasswdErrCode
    {
        /// <summary>
        /// 服务器内部错误
        /// </summary>
        PASSWD_INTERNAL_ERROR = -131001,
        /// <summary>
        /// 密码为空
        /// </summary>
        PASSWD_IS_EMPTY = -131002,
        /// <summary>
        /// 已经有密码
        /// </summary>
        PASSWD_ALREADY_HAVE_PASSWD = -131003,
        /// <summary>
        /// 没有密码
        /// </summary>
        PASSWD_HAVE_NO_PASSWD = -131004,
        /// <summary>
        /// 密码错误
        /// </summary>
        PASSWD_WRONG_PASSWD = -131005,
        /// <summary>
        /// 正在撤销过程中
        /// </summary>
        PASSWD_IS_CANCELING = -131006,
        /// <summary>
        /// 没有在撤销过程中
        /// </summary>
        PASSWD_IS_NOT_CANCELING = -131007,
        /// <summary>
        /// 超出最大错误次数
        /// </summary>
        PASSWD_MAX_WRONG_TIMES = -131008,
    }
}
