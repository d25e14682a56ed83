/*
 * Fetches the directory node tree through a TCLSConnectiion. Start splits TCLSConfig.DirSvr,
 * connects to the first URL with DirSvrID, and wires the three connection callbacks. Until a
 * connection succeeds, each disconnect retries with the next URL, and the last failure is reported
 * through BeaconUpLoadTCLS and onFailed. Once connected, a packed CldMsg request is sent, and each
 * received buffer is decoded into TreeNodeEntry items appended to _nodeList. When a response
 * carries the last-package flag, the list goes to onGetNodeList and the connection's GameObject is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

using tdir_cs;
using protocol;
using tsf4g_tdr_csharp;
using System.Diagnostics;
using System;

using Debug = FFileLogger;

//获取目录服务的节点树
public delegate void HandleNodeListDelegate(List<TreeNodeEntry> nodeList);
public delegate void HandleTCLSDirFailed(int errCode);

/// <summary>
/// TCLS目录服务
/// </summary>
public class TCLSWrapper : MonoBehaviour
{
    /// <summary>
    /// Entries accumulate across every response package and are handed to onGetNodeList only after
    /// the last-package flag arrives.
    /// </summary>
    private List<TreeNodeEntry> _nodeList;

    private TCLSConnectiion connection;
    /// <summary>
    /// Set on the first successful connect; after that, handleDisconnected ignores drops, including
    /// any that follow destroying the connection when done.
    /// </summary>
    private bool _connected = false;

    private string[] dirUrls;
    private int curTryIndex;

    public HandleNodeListDelegate onGetNodeList;
    public HandleTCLSDirFailed onFailed;

    #region 计算TCLS目录服务器耗时
    private float startConnectionTime; //记录尝试连接目录服务器的初始时间
    #endregion

    void Start()
    {
        _nodeList = new List<TreeNodeEntry>();

        // Start time for the elapsed value sent with each report. It is not reset between URLs, so
        // the value covers all attempts.
        startConnectionTime = Time.realtimeSinceStartup;

        _connected = false;
        // With a single URL, the first failure goes straight to the failure report.
        dirUrls = TCLSConfig.DirSvr.Split(';');
        curTryIndex = 0;
        connection = TCLSConnectiion.Create(dirUrls[curTryIndex],TCLSConfig.DirSvrID);
        connection.onConnected = handleConnected;
        connection.onDisconnected = handleDisconnected;
        connection.onRecv = handleRecvBuffer;
        connection.startConnection(null);
    }

    private void handleDisconnected(int retCode)
    {
        // Retries happen only before any connection succeeded.
        if (_connected == false)
        {
            // With three URLs, failures at index 0 and 1 retry with the next URL, and a failure at
            // index 2 sends the report and calls onFailed.
            if (curTryIndex < dirUrls.Length - 1)
            {
                curTryIndex++;
                connection.startConnection(dirUrls[curTryIndex]);
            }
            else
            {
                #region 计算TCLS目录服务器耗时
                float costTime = Time.realtimeSinceStartup - startConnectionTime;
                // 连接到TCLS目录服务失败时，如果URL列表正常读取，则上传tcls.tdir.tcp.{URL:PORT}:{EVENT_CODE}，否则上传tcls.tdir.tcp.unknow:{EVENT_CODE}
                if (curTryIndex < dirUrls.Length)
                {
                    FGlobalMiscData.Instance.BeaconUpLoadTCLS(retCode, costTime, dirUrls[0]);
                }
                else
                {
                    FGlobalMiscData.Instance.BeaconUpLoadTCLS(retCode, costTime, "unknow");
                }
                #endregion

                if (onFailed != null)
                {
                    onFailed(retCode);
                }
            }
        }
    }

    private void handleConnected()
    {
        _connected = true;
        FDebug.Log("[TCLS] onconnected, send request");
        CldMsg sendMsg = new CldMsg();
        // The header fields take fixed values. iServiceId is the same DirSvrID that was passed to
        // TCLSConnectiion.Create.
        sendMsg.stHead.stBase.bMagic = 10;
        sendMsg.stHead.stBase.bVersion = 5;
        sendMsg.stHead.stBase.bCmd = 100;
        sendMsg.stHead.stBase.bHeadLen = 16;
        sendMsg.stHead.stBase.iBodyLen = 0;
        sendMsg.stHead.stBase.iServiceId = TCLSConfig.DirSvrID;

        DirMsgHead dirHead = new DirMsgHead();
        dirHead.dwMsgID = 6001;
        // g_seq is static and pre-incremented, so the first request carries 1 and later requests
        // keep counting across instances.
        dirHead.iSeq = ++g_seq;
        dirHead.iErrorCode = 0;
        sendMsg.stHead.stExt.stDirHead = dirHead;

        // Packs into the shared static buffer of 2048 bytes. A failure here is passed to onFailed
        // as its TDR error code.
        TdrWriteBuf writeBuf = new TdrWriteBuf(ref g_buffer, g_buffer.Length);
        TdrError.ErrorType ret = sendMsg.pack(ref writeBuf, 0);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            Debug.LogError("[TDR] Pack error " + ret);
            onFailed((int)ret);
            return;
        }

        // Only the used prefix of g_buffer is sent.
        connection.sendMessage(g_buffer, writeBuf.getUsedSize());
    }

    private void handleRecvBuffer(byte[] buffer, int len)
    {
        CldMsg sendMsg = new CldMsg();
        TdrReadBuf readBuf = new TdrReadBuf(ref buffer, len);
        // Each received buffer is decoded as one whole CldMsg. A decode error passes the TDR code
        // to onFailed and stops.
        TdrError.ErrorType ret = sendMsg.unpack(ref readBuf, 0);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            Debug.LogWarning("Parse error:" + ret);
            onFailed((int)ret);
            return;
        }

        parseRespMsg(sendMsg);
    }

    private void parseRespMsg(CldMsg respMsg)
    {
        if (respMsg == null)
        {
            return;
        }

        // A response without a directory header is dropped with no callback.
        if (respMsg.stHead.stExt.stDirHead == null)
        {
            return;
        }

        // A server-side error code ends handling of this response. The report and onFailed run
        // only when onFailed is set.
        TDir_ERRCODE errCode = (TDir_ERRCODE) respMsg.stHead.stExt.stDirHead.iErrorCode;
        if (errCode != TDir_ERRCODE.TDIR_SUCCESS)
        {
            Debug.LogWarning("[TDIR] Resp error:" + errCode);
            if (onFailed != null)
            {
                #region 计算TCLS目录服务器耗时
                float costTime = Time.realtimeSinceStartup - startConnectionTime;
                // 连接到TCLS目录服务失败时，如果URL列表正常读取，则上传tcls.tdir.tcp.{URL:PORT}:{EVENT_CODE}，否则上传tcls.tdir.tcp.unknow:{EVENT_CODE}
                // 这里的错误码是TDir_ERRCODE，分为本地错误码和服务器端自定义错误码
                if (curTryIndex < dirUrls.Length)
                {
                    FGlobalMiscData.Instance.BeaconUpLoadTCLS((int)errCode, costTime, dirUrls[curTryIndex]);
                }
                else
                {
                    FGlobalMiscData.Instance.BeaconUpLoadTCLS((int)errCode, costTime, "unknow");
                }
                #endregion
                onFailed((int)errCode);
            }

			return;
		}

        #region 计算TCLS目录服务器耗时
        // Every response that passes the error check sends a report with code 0, once per package.
        float costTimeSucc = Time.realtimeSinceStartup - startConnectionTime;
        FGlobalMiscData.Instance.BeaconUpLoadTCLS(0, costTimeSucc, "unknow");
        #endregion

        GetDirTreeRsp rsp = respMsg.stBody.stGetDirTreeRsp;
        if (rsp == null)
        {
            return;
        }

        if ((rsp.chPackFlag & FLAG_FIRST_PKG) != 0) { }

        // Copies only the first wDataLen bytes of the fixed node data field, so the reader below
        // is bounded by the valid length.
        byte[] nodeData = new byte[rsp.wDataLen];
        Buffer.BlockCopy(rsp.szNodeData, 0, nodeData, 0, rsp.wDataLen);

        int parseLen = 0;  
        // Entries are packed back to back. parseLen is the start offset of each entry and is then
        // set to the reader's used size. For example, entries of 40 and 60 bytes are read from
        // offsets 0 and 40.
        for (int i = 0; i < rsp.wNodeCount; i++)
        {
            TreeNodeEntry nodeTree = new TreeNodeEntry();
            TdrReadBuf readBuf = new TdrReadBuf(ref nodeData, rsp.wDataLen);
            readBuf.setposition(parseLen); 
            TdrError.ErrorType ret = nodeTree.unpack(ref readBuf, 0);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                FDebug.LogWarning("Parse TreeNodeEntry error:" + ret);
                // A bad entry stops this package. Entries already added stay in _nodeList, and the
                // last-package step is skipped.
                return;
            }

            parseNodeTree(nodeTree);
            parseLen = readBuf.getUsedSize();
            _nodeList.Add(nodeTree);
        }

        // onGetNodeList fires only for the package with the last-package bit, so earlier packages
        // only extend _nodeList.
        if ((rsp.chPackFlag & FLAG_LAST_PKG) != 0)
        {
            if (onGetNodeList != null)
            {
                onGetNodeList(_nodeList);
            }

            //finished
            if (connection != null)
            {
                // Ends the session after delivery; any later disconnect is ignored because
                // _connected is already true.
                Destroy(connection.gameObject);
            }
        }
    }

    private void parseNodeTree(TreeNodeEntry nodeTree)
    {
        TDirChildType childType = (TDirChildType)nodeTree.wNodeType;
        if (nodeTree.stNodeData == null)
        {
            return;
        }

        CategoryEntry category = nodeTree.stNodeData.stCategory;
        LeafEntry leaf = nodeTree.stNodeData.stLeaf;
        #region 解析目录
        if (category != null)
        {
            CategoryStaticInfo staticInfo = category.stStaticInfo;
            if (staticInfo != null)
            {
                // Encoding.Default depends on the runtime, so the decoded text can differ between
                // platforms. The result is not stored.
                String curVersion = System.Text.Encoding.Default.GetString(staticInfo.szCurVersion);
                if (staticInfo.stAppAttr != null)
                {
                }
            }
            CategoryDynamicInfo dynamicInfo = category.stDynamicInfo;
            if (dynamicInfo != null)
            {

            }
        }
        #endregion

        #region 解析叶子节点
        if (leaf != null)
        {
            LeafStaticInfo staticInfo = leaf.stStaticInfo;
            if (staticInfo != null)
            {
            }

            LeafDynamicInfo dynamicInfo = leaf.stDynamicInfo;
            if (dynamicInfo != null)
            {
            }
        }
        #endregion  
    }

    static int g_seq = 0;
    static byte[] g_buffer = new byte[2048];
    static sbyte FLAG_FIRST_PKG = 1;		    // 目录树数据第一个包标记
    /// <summary>
    /// 1 &lt;&lt; 7 is 128, which does not fit in sbyte. The unchecked cast gives -128, which is
    /// the 0x80 bit tested against chPackFlag.
    /// </summary>
    static sbyte FLAG_LAST_PKG = unchecked((sbyte)(1 << 7)); //目录树数据最后一个包标记
}
