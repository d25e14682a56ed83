/*
 * Sends a queue of messages to the server one at a time. FBatchMsg holds the ordered messages and
 * a cursor, and FBatchMsgSender sends the first one, then on each completion (reply or timeout)
 * asks the batch for the next and sends it. When a batch runs out, its callback receives the ids
 * that timed out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public delegate void BatchMsgFinishCallBack(List<ushort> timeOutMsgs);

public class FBatchMsg
{
	public class Item
	{
		public ushort msgID;
		public protocol.tsf4g_csharp_interface msg;
		public bool isTimeOutStop;
	}
	
	BatchMsgFinishCallBack callBack;
	
	List<Item> items = new List<Item>();
	List<ushort> failedList = new List<ushort>();
	/// <summary>
	/// Starts at -1 so the first NextMsg call yields items[0].
	/// </summary>
	int curIndex = -1;
	
	public FBatchMsg(BatchMsgFinishCallBack callBack = null)
	{
		this.callBack = callBack;
	}
	
	public void Add(ushort msgID, protocol.tsf4g_csharp_interface msg, bool isTimeOutStop)
	{
		Item item = new Item();
		item.msgID = msgID;
		item.msg = msg;
		item.isTimeOutStop = isTimeOutStop;
		
		items.Add(item);
	}
	
	public ushort GetCurWaitingMsg()
	{
		return items[curIndex].msgID;
	}
	
	// if return null, no more msg need to send
	public Item OnMsgDone(FTimeOutType timeOutType, ushort msgID)
	{
		if (msgID == GetCurWaitingMsg())
		{
			if (timeOutType == FTimeOutType.TimeOut)
			{
				failedList.Add(msgID);
				if (items[curIndex].isTimeOutStop)
				{
					return null;
				}
			}
			
			return NextMsg();
		}
		
		return null;
	}
	
	public Item NextMsg()
	{
		curIndex++;
		
		if (curIndex >= 0 && curIndex < items.Count)
		{
			return items[curIndex];
		}
		else
		{
			// Reached once the cursor passes the last item, so callBack fires when the batch is
			// exhausted, an empty batch included.
			if (callBack != null)
			{
				callBack(failedList);
			}
			return null;
		}
	}
}

public class FBatchMsgSender
{
	FNetMsgManager netMsgManager;
	
	List<FBatchMsg> msgList = new List<FBatchMsg>();
	
	public void Init(FNetMsgManager netMsgManager)
	{
		this.netMsgManager = netMsgManager;
	}

	public void Send(FBatchMsg batchMsg)
	{
		if (batchMsg == null)
		{
			return;
		}
		
		FBatchMsg.Item item = batchMsg.NextMsg();
		if (item == null)
		{
			return;
		}

		// Only a batch with a message in flight is tracked.
		msgList.Add(batchMsg);
		
		if (netMsgManager != null)
		{
			netMsgManager.SendMsgToServer(item.msgID, item.msg, OnMsgDone);
		}
	}
	
	// called when timeout or receive resp...
	public void OnMsgDone(FTimeOutType timeOutType, ushort msgID)
	{
		FFileLogger.Log("OnMsgDone: " + timeOutType + "  " + ((MsgID)msgID).ToString());
		
		int index = 0;
		// Each active batch waiting on msgID sees the result; a batch that returns null is removed without
		// advancing index so the next batch is not skipped.
		while (index < msgList.Count)
		{
			if (msgList[index].GetCurWaitingMsg() != msgID)
			{
				index++;
				continue;
			}
			FBatchMsg.Item item = msgList[index].OnMsgDone(timeOutType, msgID);
			if (item == null)
			{
				msgList.RemoveAt(index);
				continue;
			}
			else
			{
				index++;
			}

			if (netMsgManager != null)
			{
				netMsgManager.SendMsgToServer(item.msgID, item.msg, OnMsgDone);
			}
		}
	}
}
