/*
 * Plain value record holding an error code, an error message and a link string.
 */
using UnityEngine;

internal struct WXDeepLinkRet
{
    public int errcode;
    public string errmsg;
    public string openlink;
}
